/*
 * Shows the effect at child index 2 when PlayEffect is called and hides it on Reset.
 */
using UnityEngine;

public class RockFall : MonoBehaviour {

    private GameObject effect;
    void Awake()
    {
        effect = transform.GetChild(2).gameObject;
    }

    void Update() 
    {

    }

    public void Reset()
    {
        effect.SetActive(false);
    }

    public void PlayEffect()
    {
        effect.SetActive(true);
    }
}
