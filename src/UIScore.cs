/*
 * Start registers for INGAME_GAME_INIT_COMPLETE, and GameInitComplete caches the player and the
 * label and sets ready. Until then Update does nothing.
 */
using UnityEngine;

public class UIScore : MonoBehaviour {
	private Player playerScript;
	private UILabel label;
	private bool ready = false;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_GAME_INIT_COMPLETE);
	}
	
	// Update is called once per frame
	void Update () {
		if (ready)
		{
			// The score is truncated, not rounded: 1234567.8 becomes 1234567, shown as "1,234,567"
			// with the current culture's group separator.
			label.text = string.Format("{0:#,0}", (int)playerScript.score);
		}
	}

	private void GameInitComplete()
	{
		playerScript = Player.sharedPlayer();
		label = gameObject.GetComponent<UILabel>();
		ready = true;
	}
}
