/*
 * Shows the player's coin count in a label every frame, but only after GameInitComplete has cached
 * the label and set ready.
 */
using UnityEngine;

public class UICoin : MonoBehaviour {
	
	Player playerScript;
	public UILabel label;
	float i;
	bool ready = false;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (ready)
		{
			label.text = Player.sharedPlayer().coin.ToString();
		}
	}

	void GameInitComplete()
	{
		playerScript = Player.sharedPlayer();
		// Replaces any label set in the Inspector with the UILabel on this same object.
		label = this.gameObject.GetComponent<UILabel>();
		ready = true;
	}
}
