/*
 * Trigger that, once the player object enters and deathRushDuration is below zero, plays the
 * accelerator sound, asks the player's SpeedManager to accelerate and starts the death-rush loop
 * sound half a second later.
 */
using UnityEngine;
using System.Collections;

public class Accelerator : MonoBehaviour
{

    //used to control the acceleration
    SpeedManager speedManager;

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
        if (other.gameObject.name == "PlayerNoumenon")
        {
            if (Player.sharedPlayer().deathRushDuration >= 0)
                return;

            // Looked up on the first hit and cached for later hits.
            if (speedManager == null)
            {
                speedManager = Player.sharedPlayer().GetComponent<SpeedManager>();
            }

            StartCoroutine(PlayDieRushAudio());
            Player.sharedPlayer().acceleratorAudio.Play();
            speedManager.OnAccelerator();

        }
    }

    IEnumerator PlayDieRushAudio()
    {
        yield return new WaitForSeconds(0.5f);
        Player.sharedPlayer().dieRushLoopAudio.Play();
    }
}
