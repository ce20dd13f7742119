/*
 * Once the player is within effectDistance of child 1, the first child of child 1 shakes sideways
 * and the effect at child 2 shows, then hides after 3.6 s. effectStarted blocks repeats until
 * Reset clears it and re-enables child 1.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections;

public class RoadShakeDown : MonoBehaviour 
{

    private bool effectStarted = false;

    public float effectDistance = 100f;

    private GameObject effect;

    void Awake()
    {
        effect = transform.GetChild(2).gameObject;
    }

    void Start()
    {
    }

    public void Reset()
    {
        effectStarted = false;
        effect.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
    }

    void Update() 
    {
        if (Player.sharedPlayer() != null && !effectStarted && Vector3.Distance(transform.GetChild(1).transform.position, Player.sharedPlayer().transform.position) <= effectDistance)
        {
            Debug.Log("effect!!!!");
            // The move is 0.015 along local x, relative to the current spot, and back; 60 loops of
            // 0.08 s give about 4.8 s of shaking.
            HOTween.To(transform.GetChild(1).GetChild(0).transform, 0.08f, new TweenParms().Prop("localPosition", new Vector3(-0.015f, 0, 0), true).Loops(60, LoopType.Yoyo).Ease(EaseType.Linear));
            effectStarted = true;
            effect.SetActive(true);
            StartCoroutine(hideEffect());
        }
    }

    IEnumerator hideEffect()
    {
        yield return new WaitForSeconds(3.6f);
        effect.SetActive(false);
    }
}
