/*
 * Pickup trigger: when the object named PlayerNoumenon enters, it starts or refreshes the player's
 * shield, plays a sound, hides itself and records a collect stat.
 */
using UnityEngine;

public class ShieldStarter : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "PlayerNoumenon") {
            // Ignored during a death rush, leaving the pickup in place.
            if (Player.sharedPlayer().deathRushDuration >= 0) {
                return;
            }

			Player.sharedPlayer().GetComponent<Shield>().OnShield();
            Player.sharedPlayer().shieldAudio.Play();
			this.gameObject.SetActive(false);
			
			Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_SHIELD_COLLECT, 1);
		}
	}
}
