/*
 * Registers for the in-game challenge page show and hide notifications. Showing the page credits
 * the coins gained in the last game, opens the first child panel, takes control away from the
 * player and plays a success effect over it.
 */
using UnityEngine;
using Holoville.HOTween;

public class InGameChallengeSucceedController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_CHALLENGE_PAGE_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_CHALLENGE_PAGE_HIDE);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void InGameTaskSucceedPageShow()
	{
		Player.sharedPlayer ().SetGetCoinInGame ();

		// The gain is read after SetGetCoinInGame has run and is then added to the coin count.
		int coinGainInGame = ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion();
		ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(coinGainInGame);
		
		
		transform.GetChild (0).gameObject.SetActive (true);
		Player.sharedPlayer ().isControl = false;
		// GameObject.Find returns null when no active object has this name.
		GameObject playingUI = GameObject.Find ("PlayingUI");
		GameObject fx = Instantiate(Resources.Load("particles/tiaozhanchenggong")) as GameObject;
		fx.transform.parent = transform.GetChild (0);
		fx.transform.localScale = Vector3.one;
		fx.transform.localPosition = Vector3.zero;
		// Fixed child indices into PlayingUI; when the element at path 0/0/7/0 is active, its
		// neighbour at 0/0/8 is hidden.
		if (playingUI.transform.GetChild(0).GetChild(0).GetChild(7).GetChild(0).gameObject.activeSelf) {
				playingUI.transform.GetChild(0).GetChild(0).GetChild(8).gameObject.SetActive(false);
		}

		// Persists pending PreviewLabs.PlayerPrefs changes once the page has been shown.
		PreviewLabs.PlayerPrefs.Flush();
	}
	
	public void InGameTaskSucceedPageHide()
	{
		transform.GetChild (0).gameObject.SetActive (false);
	}
	
}
