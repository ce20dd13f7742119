using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SignInPageController : MonoBehaviour
{
	//========
	private ISignInService	signInService ;

	//Sing in page controller game object
	private GameObject signInPageController;

	//Sing in list game object
	private GameObject signInList;

	//Sing in data
	private IList<SignInPrize> allSignInPrize;

	//Sing in list elements count
	private int lineNumber = 7;

	//Sing in list item position
	private float intervalX = 74.0190f;
	private float intervalY = 83.2303f;
	private Vector3 initialPosition = new Vector3(-222.8151f,183.4156f,0f);

	/// <summary>
	/// init
	/// </summary>
	void Start ()
	{
		//add observer
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_SIGN_IN_PAGE_SHOW);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_SIGN_IN_PAGE_HIDE);
	}

	/// <summary>
	/// daily sign in page show
	/// </summary>
	private void InitialziseData ()
	{
		//init data
		signInService = ServiceFactory.SharedFactory.GetSignInService ();
		signInPageController = transform.GetChild (0).gameObject;
		// The prefab's child order is fixed: 0 is the tile list, 1 the claim button, 2 the month
		// and count labels, and 3 the celebration effect.
		signInList = signInPageController.transform.GetChild (0).gameObject;
		allSignInPrize = signInService.GetAllSignInPrize ();

	}

	/// <summary>
	/// Show daily sign in page
	/// </summary>
	public void SignInPageShow ()
	{

		//remove all old page
		if (this.transform.childCount > 0) {
			for (int i = 0; i < this.transform.childCount; i++) {
				Destroy (this.transform.GetChild (i).gameObject);
			}
			// Destroy only takes effect at the end of the frame, so the old container is still a
			// child here. Detaching it makes the new container child 0, which InitialziseData
			// reads.
			this.transform.DetachChildren ();
		}

		//show new page
		GameObject signInPageContainer = Instantiate (Resources.Load ("PagePrefab/SignInPageContainer")) as GameObject;
		signInPageContainer.transform.parent = this.transform;
		signInPageContainer.transform.localScale = Vector3.one;
		signInPageContainer.transform.localPosition = Vector3.zero;

		// This must follow the instantiation, since it reads the new container through
		// GetChild(0).
		InitialziseData ();

		//refresh sign in list items
		ReFreshSignInList ();
	}

	/// <summary>
	/// hide daily sign in page
	/// </summary>
	public void SignInPageHide ()
	{
		//destroy all sing in page
		Destroy (transform.GetChild (0).gameObject);
	}

	/// <summary>
	/// refresh sign in list items
	/// </summary>
	public void ReFreshSignInList ()
	{

		//check the current month changed
		signInService.CheckMonthChange ();
		//get the days of current month
		int daysCount = signInService.GetDaysOfCurrentMounth ();

		//current month 
		DateTime now = DateTime.Now;
		signInPageController.transform.GetChild (2).GetChild (0).GetComponent<UILabel> ().text = now.Month.ToString ();

		//singed in days count
		int signedInCount = signInService.GetSignInTotalDay ();
		signInPageController.transform.GetChild (2).GetChild (1).GetComponent<UILabel> ().text = signedInCount.ToString ();
	
		//check is current click to collect item
		int SelectIndex = -1;
		bool isClickState = false;
		// A positive daily amount means today is not claimed yet. The claimable tile is then the
		// next one (0-based index signedInCount). Otherwise today's claimed tile is signedInCount
		// - 1. For example, with 3 days claimed, tile 3 is claimable before claiming and tile 2 is
		// today's after.
		if (ServiceFactory.SharedFactory.GetTimeService ().GetDailyAmount (SignInService.SIGN_IN_IS_COMPLETE_KEY) > 0) {
			//current item is undo state
			SelectIndex = signedInCount;
			isClickState = false;
		} else {
			//current is clicked state
			isClickState = true;
			// If the amount is zero or less while signedInCount is 0, SelectIndex becomes -1. No
			// tile then matches, and the button and effect keep their prefab state.
			SelectIndex = signedInCount - 1;
		}
		
		//remove old items
		if (signInList.transform.childCount > 0) {
			for (int i = 0; i < signInList.transform.childCount; i++) {
				Destroy (signInList.transform.GetChild (i).gameObject);
			}
		}
		
		//draw each of the days
		for (int i = 0; i < daysCount; i++) {

			//init item container
			GameObject signInRow = (GameObject)Instantiate (Resources.Load ("UI/UIPrefab/SignInRow"));
			signInRow.transform.parent = signInList.transform;
			signInRow.transform.localScale = Vector3.one;

			//item position
			int index_v = i / lineNumber;
			int index_h = i % lineNumber;
			// Seven tiles per row. For example, i = 9 gives row 1, column 2, so x = -222.8151 + 2
			// * 74.019 = -74.7771 and y = 183.4156 - 83.2303 = 100.1853.
			signInRow.transform.localPosition = new Vector3 (initialPosition.x + (intervalX * index_h), initialPosition.y - (intervalY * index_v), initialPosition.z);

			//item name
			signInRow.name = (i + 1).ToString ();

			//add rewards 
			GameObject prizeGO = signInRow.transform.GetChild (0).gameObject;
			// The prize list needs at least daysCount entries. An empty prizeTypeNumber throws on
			// Substring.
			if (allSignInPrize [i].prizeTypeNumber.Substring (0, 1).Equals ("t")) {
				string[] prizeInfo = RewardService.GetRewardSprite (allSignInPrize [i].prizeTypeNumber, false);
				UISprite prizeSprite = prizeGO.GetComponent<UISprite> ();
				prizeSprite.spriteName = prizeInfo [1];

				//sing in icon ui layouts transfrom

				if (allSignInPrize [i].prizeTypeNumber == "t010") {
					prizeGO.transform.localPosition = new Vector3 (0f, 9f, 0f);
					prizeSprite.width = 52;
					prizeSprite.height = 48;
				} else if (allSignInPrize [i].prizeTypeNumber == "t001") {
					prizeSprite.width = 58;
					prizeSprite.height = 60;
				} else if (allSignInPrize [i].prizeTypeNumber == "t003") {
					prizeGO.transform.localPosition = new Vector3 (prizeGO.transform.localPosition.x, prizeGO.transform.localPosition.y + 8.5f, prizeGO.transform.localPosition.z);
					prizeSprite.width = 58;
					prizeSprite.height = 60;
				} else if (allSignInPrize [i].prizeTypeNumber == "t008" || allSignInPrize [i].prizeTypeNumber == "t009") {
					prizeSprite.width = 52;
					prizeSprite.height = 48;
				} else if (allSignInPrize [i].prizeTypeNumber == "t011") {
					prizeGO.transform.localPosition = new Vector3 (prizeGO.transform.localPosition.x, prizeGO.transform.localPosition.y + 2.0f, prizeGO.transform.localPosition.z);
				} else if (allSignInPrize [i].prizeTypeNumber == "t012") {
					prizeGO.transform.localPosition = new Vector3 (prizeGO.transform.localPosition.x, prizeGO.transform.localPosition.y + 4.0f, prizeGO.transform.localPosition.z);
				} else if (allSignInPrize [i].prizeTypeNumber == "t013" || allSignInPrize [i].prizeTypeNumber == "t014") {
					prizeGO.transform.localPosition = new Vector3 (prizeGO.transform.localPosition.x, prizeGO.transform.localPosition.y + 6.0f, prizeGO.transform.localPosition.z);
					prizeSprite.width = 45;
					prizeSprite.height = 53;
				}

			} else if (allSignInPrize [i].prizeTypeNumber.Substring (0, 1).Equals ("c")) {
				GameObject cardGO = RewardService.GetRewardGameObject (allSignInPrize [i].prizeTypeNumber);
				cardGO.transform.GetChild (0).gameObject.SetActive (false);
				// In NGUI a higher depth draws on top. Child 4 draws above children 1 and 3, which
				// draw above child 5's sprites.
				cardGO.transform.GetChild (1).GetComponent<UISprite> ().depth = -190;
				cardGO.transform.GetChild (3).GetComponent<UISprite> ().depth = -190;
				cardGO.transform.GetChild (4).GetComponent<UISprite> ().depth = -189;//head
				cardGO.transform.GetChild (5).GetChild (0).GetComponent<UISprite> ().depth = -191;//head
				cardGO.transform.GetChild (5).GetChild (1).GetComponent<UISprite> ().depth = -191;//head
				cardGO.transform.parent = prizeGO.transform;
				// This hides the tile's own prize sprite so only the scaled card shows.
				cardGO.transform.parent.GetComponent<UISprite> ().enabled = false;
				cardGO.transform.localPosition = new Vector3 (0, 5, 0);
				cardGO.transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
			} else if (allSignInPrize [i].prizeTypeNumber.Substring (0, 1).Equals ("b")) {

			} else if (allSignInPrize [i].prizeTypeNumber.Substring (0, 1).Equals ("p")) {
			}
			
			//res count
			signInRow.transform.GetChild (2).GetComponent<UILabel> ().text = "x" + allSignInPrize [i].count.ToString ();
			// Child 2 is the plain count label, and child 4 holds the copy shown on today's tile.
			signInRow.transform.GetChild (4).GetChild (0).GetComponent<UILabel> ().text = "x" + allSignInPrize [i].count.ToString ();
		
			//singed in items
			if (i < SelectIndex) {
				// Claimed days show the marks in children 1 and 3 and hide today's panel.
				signInRow.transform.GetChild (1).gameObject.SetActive (true);
				signInRow.transform.GetChild (3).gameObject.SetActive (true);
				signInRow.transform.GetChild (4).gameObject.SetActive (false);
			} else if (i == SelectIndex) {
				//current item can be click
				signInRow.transform.GetChild (1).gameObject.SetActive (isClickState);
				signInRow.transform.GetChild (2).gameObject.SetActive (false);
				signInRow.transform.GetChild (3).gameObject.SetActive (false);
				signInRow.transform.GetChild (4).gameObject.SetActive (true);
				signInRow.transform.GetChild (4).GetChild (1).gameObject.SetActive (!isClickState);
				//button state
				signInPageController.transform.GetChild (1).gameObject.SetActive (!isClickState);
				//texiao
				signInPageController.transform.GetChild (3).gameObject.SetActive (isClickState);
			} else {
				signInRow.transform.GetChild (1).gameObject.SetActive (false);
				signInRow.transform.GetChild (3).gameObject.SetActive (false);
				signInRow.transform.GetChild (4).gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// sign in
	/// </summary>
	public void SignIn ()
	{

		//check can click
		DateTime now = DateTime.Now;
		// Zero or less means today was already claimed, so this stops a second claim on the same
		// day.
		if (ServiceFactory.SharedFactory.GetTimeService ().GetDailyAmount (SignInService.SIGN_IN_IS_COMPLETE_KEY) <= 0) {
			return;
		}

		//sign in
		signInService.SetSignIn ();

		//give prize
		signInService.CollectSignPrize ();
	
		StartCoroutine (SignInTexiao ());
	}

	//play texiao complete
	IEnumerator SignInTexiao ()
	{

		//show texiao
		signInPageController.transform.GetChild (3).gameObject.SetActive (true);
		signInPageController.transform.GetChild (1).gameObject.SetActive (false);
	
		//show message
		Vector3 position = new Vector3 (0, 40, 0);
		ConmonPop.passShowSimpleMessage (this, position, "领取成功", true);
	
		//singed in days count
		int allSignInDays = signInService.GetSignInTotalDay ();
	
		//play texiao
		GameObject texiao = (GameObject)Instantiate (Resources.Load ("particles/qiandao"));
		// SetSignIn has already run, so the total includes today and total - 1 is today's tile.
		// This relies on list children being in day order.
		texiao.transform.parent = signInList.transform.GetChild (allSignInDays - 1).transform;
		texiao.transform.localScale = Vector3.one;
		texiao.transform.localPosition = new Vector3 (11f, -4f, -1700f);
		//reset text of signed in days
		signInPageController.transform.GetChild (2).GetChild (1).GetComponent<UILabel> ().text = allSignInDays.ToString ();
	
		//wait for texiao finish
		yield return new WaitForSeconds (1.0f);
	
		//refresh current item
		GameObject today = signInList.transform.GetChild (allSignInDays - 1).gameObject;
		today.transform.GetChild (1).gameObject.SetActive (true);
		today.transform.GetChild (4).GetChild (1).gameObject.SetActive (false);
		//remove texiao
		yield return new WaitForSeconds (0.1f);
		// The effect is removed 1.1 seconds after it starts, once the tile has been switched to
		// claimed.
		Destroy (texiao);
	}
}
