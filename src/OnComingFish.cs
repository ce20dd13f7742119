using UnityEngine;

public class OnComingFish : MonoBehaviour
{
    private Player playerScript;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // Nothing happens yet when the player passes; playerScript is never assigned.
        if (other.gameObject.name == "PlayerNoumenon")
        {
            
        }
    }
}
