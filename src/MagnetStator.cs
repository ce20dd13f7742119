/*
 * When the player's body enters this trigger, it turns on the player's magnet effect, hides this
 * pickup and adds one magnet collection to the in-game stats.
 */
using UnityEngine;

public class MagnetStator : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name == "PlayerNoumenon"){
			// While deathRushDuration is zero or above, contact is ignored and the pickup stays
			// active.
			if(Player.sharedPlayer().deathRushDuration >= 0){
				return;
			}
			Player p = Player.sharedPlayer();
			MagnetManager mm = p.GetComponent<MagnetManager>();
			mm.OnMagnet();
			gameObject.SetActive(false);
			
			Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_MAGNET_COLLECT, 1f);
			
		}
	}
}
