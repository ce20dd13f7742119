/*
 * Shows the player's current score multiplier in a label every frame once GameInitComplete has
 * cached the player and label.
 */
using UnityEngine;

public class UIMultiplier : MonoBehaviour {
	
	Player playerScript;
	UILabel label;
	bool ready = false;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (ready)
		{
			// F1 keeps one decimal, so a multiplier of 2.5 shows as x2.5.
			label.text = "x" + string.Format("{0:F1}", playerScript.currentScoreMultiplier);
		}
	}

	void GameInitComplete()
	{
		playerScript = Player.sharedPlayer();
		label = this.gameObject.GetComponent<UILabel>();
		ready = true;
	}
}
