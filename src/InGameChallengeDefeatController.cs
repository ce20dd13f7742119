/*
 * Shows and hides the challenge-defeat page on two notifications registered in Start. Showing the
 * page also credits the user with the coins gained in the last game, plays a defeat particle
 * inside the page, and adjusts one PlayingUI element.
 */
using UnityEngine;


public class InGameChallengeDefeatController : MonoBehaviour
{
	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_CHALLENGE_DEFEAT_PAGE_SHOW);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_CHALLENGE_DEFEAT_PAGE_HIDE);
	}
	
	public void InGameChallengeDefeatPageShow ()
	{
		//add coin
		Player.sharedPlayer ().SetGetCoinInGame ();

		int lastGameGainCoin=ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion();
		ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(lastGameGainCoin);


		this.transform.GetChild (0).gameObject.SetActive (true);
		GameObject playUI = GameObject.Find ("PlayingUI");
		
		GameObject defeatParticle = Instantiate (Resources.Load ("particles/tiaozhanshibai")) as GameObject;
		// Parenting the particle to the page's panel means it is hidden along with the panel in
		// InGameChallengeDefeatPageHide.
		defeatParticle.transform.parent = this.transform.GetChild (0);
		defeatParticle.transform.localScale = Vector3.one;
		defeatParticle.transform.localPosition = Vector3.zero;

		// Child 7 of this PlayingUI group is hidden only when the first child of its sibling 8 is
		// active.
		if(playUI.transform.GetChild (0).GetChild(0).GetChild(8).GetChild(0).gameObject.activeSelf)
		{
			playUI.transform.GetChild (0).GetChild(0).GetChild(7).gameObject.SetActive(false);
		}
	}
	public void InGameChallengeDefeatPageHide ()
	{
		this.transform.GetChild (0).gameObject.SetActive (false);
		
	}
}
