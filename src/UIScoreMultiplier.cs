/*
 * Shows the base score multiplier from the user info service at start, then the player's current
 * multiplier on refresh, both with one decimal.
 */
using UnityEngine;
using System.Collections;

public class UIScoreMultiplier : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SCORE_MULTIPLIER_CONTROLLER);
		transform.GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier().ToString("f1");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UIInGameScoreMultiplierRefreshDelay()
	{
			// Turning the first child off and on again makes Unity re-enable it on every refresh.
			transform.GetChild(0).gameObject.SetActive(false);
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetComponent<UILabel>().text = Player.sharedPlayer().currentScoreMultiplier.ToString("f1");
	}
	
	public IEnumerator UIInGameScoreMultiplierRefresh()
	{
		UIInGameScoreMultiplierRefreshDelay();
		yield return null;
	}
}
