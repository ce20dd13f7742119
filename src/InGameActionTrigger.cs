/*
 * Counts an obstacle as cleared when the player's body enters this trigger. Unless
 * enlargeInvincible is on, it adds one to the jump-over or slide-over statistic chosen by
 * througthbosSpecies, and other values count nothing.
 */
using UnityEngine;

public class InGameActionTrigger : MonoBehaviour {

	public JumpOrSlideObstacles througthbosSpecies;
	
	void OnTriggerEnter(Collider other) {
		Debug.Log ("`````````````````````zll fly away");
		if(other.gameObject.name == "PlayerNoumenon" && !Player.sharedPlayer().enlargeInvincible) {
			if(througthbosSpecies == JumpOrSlideObstacles.JUMPOVER)
			{
				Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_jUMP_OVER_OBSTACLES, 1);
			}
			else if(througthbosSpecies == JumpOrSlideObstacles.SLIDEOVER)
			{
				Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_SLIDE_OVER_OBSTACLES, 1);
			}
		}
		
	}
	
	

}
