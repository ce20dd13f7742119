/*
 * Pickup trigger: when the player object enters while deathRushDuration is below zero, it starts
 * the player's Enlarge effect, plays the enlarge sound, hides itself and adds 1 to the
 * enlarge-collect stat.
 */
using UnityEngine;

public class EnlargeStarter : MonoBehaviour
{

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
            Player p = Player.sharedPlayer();
            p.GetComponent<Enlarge>().OnEnlarge();
            p.enlargeAudio.Play();
            gameObject.SetActive(false);
            Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_ENLARGE_COLLECT, 1);
        }
    }
}
