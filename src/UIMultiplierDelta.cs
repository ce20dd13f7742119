using UnityEngine;

/// <summary>
/// Shows the multiplier that adding the team delta would give, without the "x" prefix.
/// </summary>
public class UIMultiplierDelta : MonoBehaviour {
	
	Player playerScript;
	UILabel label;
	bool ready = false;
	// Use this for initialization
	void Start () {
		playerScript = Player.sharedPlayer();
		label = this.gameObject.GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
			// One decimal, e.g. multiplier 1.5 plus delta 0.5 shows "2.0".
			label.text = string.Format("{0:F1}", playerScript.currentScoreMultiplier + Player.TEAM_SCORE_MULTIPLIER_DELTA);
	}
}
