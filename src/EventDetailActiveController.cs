/*
 * Builds and drives an event detail page: it rebuilds the page from a prefab on each show
 * notification, fills in the rank, rule text, score-bonus character cards, milestone panel,
 * rank-prize list and remaining-attempts label, and draws the current team lineup. InitializeData
 * must run after the prefab is parented, since every cached child reference is found by index
 * under it. Starting a game takes two StartEventGame calls: the first switches from NORMAL to
 * PRE_GO and swaps the visible panels, and the second runs a coroutine that spends an attempt,
 * plays an effect and hands off to GameStarter. ReturnToNormal undoes the first step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventDetailActiveController : MonoBehaviour {

	// Service Instance
	private IEventService eventService;
	/// <summary>
	/// Local event data: event info, remaining attempt counts, rank, group id and the saved
	/// underway event.
	/// </summary>
	private IEventLocalService eventLocalService;
	/// <summary>
	/// Used only when a game actually starts, to reset and re-add the event milestone tasks.
	/// </summary>
	private ITaskService taskService;

	/// <summary>
	/// Set from the show notification and read by StartEventGame and ActualStartEventGame;
	/// RefreshMilestoneMark uses its own id from its notification instead.
	/// </summary>
	private int eventId;
	/// <summary>
	/// NORMAL until the first successful StartEventGame call sets PRE_GO; show and ReturnToNormal
	/// set it back to NORMAL.
	/// </summary>
	private EventDetailStep eventDetailStep;

	/// <summary>
	/// Origin for the rank-prize panels: panel i goes at x 53.5, y -745 - i * 105, so panel 2 sits
	/// at y -955.
	/// </summary>
	private Vector3 initialPosition = new Vector3 (0, -745, 0);
	/// <summary>
	/// Origin for lineup cards: slot i goes at x -77 + i * 77, giving -77, 0 and 77 for the three
	/// slots.
	/// </summary>
	private Vector3 teamInitialPosition = new Vector3 (-77, 0, 0);
	private float eventIntervalY = 105;
	private float teamIntervalX = 77;

	// sub Controller
	private GameObject eventDetailController;

	// detail Object
	private GameObject eventDetails;
	/// <summary>
	/// First child of the page container's child 3; RefreshTeamBox and OpenTexiao build under it.
	/// </summary>
	private GameObject teamController;
	/// <summary>
	/// Found under the scene object named UIPreLoader and activated just before the game starts.
	/// </summary>
	private GameObject preloader;


	/// <summary>
	/// Registers for the team-box and milestone refresh notifications and for show and hide of the
	/// event detail page; the preloader is looked up here, once, not on each show.
	/// </summary>
	void Start () {

		preloader = GameObject.Find("UIPreLoader").transform.GetChild(0).gameObject;

		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_EVENT_DETAIL_REFRESH_TEAMBOX);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_EVENT_DETAIL_REFRESH_MILESTONE_MARK);

		NotificationCenter.DefaultCenter.AddObserver (this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.EVENT_DETAIL_PAGE.ToString ());
		NotificationCenter.DefaultCenter.AddObserver (this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.EVENT_DETAIL_PAGE.ToString ());
	}

	/// <summary>
	/// Caches services and child references from the freshly created container; it assumes that
	/// container is child 0 of this object.
	/// </summary>
	private void InitializeData(){


		eventDetailController = transform.GetChild (0).gameObject;
		// Adds the particle only when no child of that name is already under child 6, so repeated
		// calls do not stack copies.
		if (eventDetailController.transform.GetChild (6).FindChild ("saishihuizhang") == null) {
			GameObject particle = (GameObject)Instantiate (Resources.Load ("particles/saishihuizhang"));
			particle.name = "saishihuizhang";
			particle.transform.parent = eventDetailController.transform.GetChild (6).transform;
			particle.transform.localScale = Vector3.one;
			particle.transform.localPosition = Vector3.zero;
			particle.transform.localPosition = new Vector3 (1.520709f, 230.8716f, -140.0099f);
		}
		eventService = ServiceFactory.SharedFactory.GetEventService ();
		eventLocalService = ServiceFactory.SharedFactory.GetEventLocalService ();
		taskService = ServiceFactory.SharedFactory.GetTaskService ();
		// Child 0 of the container holds the bonus cards, milestone, rank label, prize list and
		// rule text used by RefreshDetail.
		eventDetails = eventDetailController.transform.GetChild (0).gameObject;
		teamController = eventDetailController.transform.GetChild (3).GetChild (0).gameObject;


	}

	/// <summary>
	/// Throws away any previous page and builds a new one, so each show starts from the prefab's
	/// default state.
	/// </summary>
	public void UiNavigationShowEVENT_DETAIL_PAGE(Notification notif){

		// Destroy is deferred until the end of the frame, so the loop's indexes stay valid;
		// DetachChildren then removes the old page at once, which lets the new container be child
		// 0 for InitializeData.
		if (transform.childCount > 0) {
			for (int i = 0; i < transform.childCount; i++) {
				Destroy (transform.GetChild (i).gameObject);
			}
			transform.DetachChildren ();
		}

		GameObject obj = Instantiate (Resources.Load ("PagePrefab/EventDetailPageContainer")) as GameObject;
		obj.transform.parent = this.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;

		InitializeData ();

		// The notification data must hold an int under EVENT_ID_KEY, or the cast throws.
		eventId = (int)notif.data[EventPageActiveController.EVENT_ID_KEY];

		eventDetailStep = EventDetailStep.NORMAL;

		// The NORMAL layout: children 0 and 4 shown, 1 and 5 hidden; ReturnToNormal applies the
		// same layout.
		eventDetailController.transform.GetChild (0).gameObject.SetActive (true);
		eventDetailController.transform.GetChild (1).gameObject.SetActive (false);

		eventDetailController.transform.GetChild (4).gameObject.SetActive (true);
		eventDetailController.transform.GetChild (5).gameObject.SetActive (false);

		// The detail is only filled in when the local service's isNormalDetailPage flag is set.
		if (EventLocalService.isNormalDetailPage) {
			RefreshDetail (eventId);
		}



	}
		

	/// <summary>
	/// Removes the page built by the show handler, which is child 0.
	/// </summary>
	public void UiNavigationHideEVENT_DETAIL_PAGE(){

		Destroy (this.transform.GetChild (0).gameObject);
	}

	/// <summary>
	/// Redraws only the milestone panel, for the event id carried by the notification.
	/// </summary>
	public void RefreshMilestoneMark(Notification notif){

		int eventId = (int)notif.data [EventPageActiveController.EVENT_ID_KEY];

		EventInfo eventInfo = eventLocalService.GetAssignEventInfo (eventId);
		eventDetails.transform.GetChild (1).GetComponent<EventMilestoneRefresh> ().RefreshMilestone (eventInfo, EventLocalService.isNormalDetailPage);
	}

	/// <summary>
	/// Replaces whatever is under child 1 with a card book for the character, removing the button,
	/// UI item, collider and drag-scroll components so the card only displays data.
	/// </summary>
	private void BasicInfoCardShow(Transform additionItem, int characterId){
		for (int i = 0; i < additionItem.GetChild (1).childCount; i++) {
			Destroy (additionItem.GetChild (1).GetChild (i).gameObject);
		}
		GameObject playerCardBook = (GameObject)Instantiate (Resources.Load ("UI/Player/PlayerCardBook"));
		playerCardBook.transform.parent = additionItem.GetChild (1).transform;
		playerCardBook.transform.localPosition = new Vector3 (-214.466f, 3.973694f, 0);
		playerCardBook.transform.localScale = new Vector3 (0.58f, 0.58f, 0.58f);
		Destroy (playerCardBook.transform.GetComponent<MyButton> ());
		Destroy (playerCardBook.transform.GetComponent<tk2dUIItem> ());
		Destroy (playerCardBook.transform.GetComponent<BoxCollider> ());
		Destroy (playerCardBook.transform.GetComponent<UIDragScrollView> ());
		playerCardBook.transform.GetComponent<CardBookSelfControl> ().RefreshBookData (characterId, false);
		// Children 0, 4 and 6 of the card book are hidden after RefreshBookData, so that call
		// cannot show them again.
		playerCardBook.transform.GetChild (0).gameObject.SetActive (false);
		playerCardBook.transform.GetChild (4).gameObject.SetActive (false);
		playerCardBook.transform.GetChild (6).gameObject.SetActive (false);
	}

	/// <summary>
	/// Redraws the whole detail page for one event; the team box comes first, and each prize panel
	/// is destroyed and rebuilt on every call.
	/// </summary>
	private void RefreshDetail(int eventId) {

		RefreshTeamBox ();

		EventInfo eventInfo = eventLocalService.GetAssignEventInfo(eventId);

		GameObject pastAndFutureScore = eventDetails.transform.GetChild (1).GetChild (0).gameObject;

		GameObject eventPrizeShow = eventDetails.transform.GetChild (3).gameObject;

		// The rank label's sibling is renamed to the event id.
		eventDetails.transform.GetChild (2).GetChild (1).name = eventId.ToString ();
		int groupId = ServiceFactory.SharedFactory.GetEventLocalService ().GetUserGroupId (eventId, ServiceFactory.SharedFactory.GetUserService ().GetUserId ());
		bool rankFlag = eventLocalService.GetUpdateEventRankDataSuccess (eventId);

		Debug.LogError (groupId + "组ID" + rankFlag+"是否上传成功");
		// A fixed text is shown only when the user has no group (id -1 or lower) and the rank
		// upload flag is false; for example group -1 with a false flag shows the text, while group
		// 3 shows GetUserRankInEvent.
		if (groupId <= -1 && !rankFlag) {
			eventDetails.transform.GetChild (2).GetChild (0).GetComponent<UILabel> ().text = "未上榜";
		} else {
			eventDetails.transform.GetChild (2).GetChild (0).GetComponent<UILabel> ().text = eventLocalService.GetUserRankInEvent (eventId).ToString ();
		}

		eventDetails.transform.GetChild (4).GetChild (1).GetComponent<UILabel> ().text = eventInfo.ruleDesc;

		for (int i = 0; i < eventPrizeShow.transform.childCount; i++) {
			Destroy (eventPrizeShow.transform.GetChild (i).gameObject);
		}



		GameObject additionItem0 = eventDetails.transform.GetChild (0).GetChild (1).gameObject;
		GameObject additionItem1 = eventDetails.transform.GetChild (0).GetChild (2).gameObject;
		GameObject additionItem2 = eventDetails.transform.GetChild (0).GetChild (3).gameObject;
		GameObject additionItem3 = eventDetails.transform.GetChild (0).GetChild (4).gameObject;
		GameObject additionItem4 = eventDetails.transform.GetChild (0).GetChild (5).gameObject;
	
		// Each of the five bonus slots is shown only when its character id is not -1, with the
		// multiple in its label and the character's card book beside it.
		if (eventInfo.scoreMutipleCharacterId0 != -1) {
			additionItem0.SetActive (true);
			additionItem0.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = eventInfo.characterScoreMutiple0.ToString ();
			BasicInfoCardShow (additionItem0.transform, eventInfo.scoreMutipleCharacterId0);

		} else {
			additionItem0.SetActive (false);
		}

		if (eventInfo.scoreMutipleCharacterId1 != -1) {
			additionItem1.SetActive (true);
			additionItem1.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = eventInfo.characterScoreMutiple1.ToString ();
			BasicInfoCardShow (additionItem1.transform, eventInfo.scoreMutipleCharacterId1);
		} else {
			additionItem1.SetActive (false);
		}

		if (eventInfo.scoreMutipleCharacterId2 != -1) {
			additionItem2.SetActive (true);
			additionItem2.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = eventInfo.characterScoreMutiple2.ToString ();
			BasicInfoCardShow (additionItem2.transform, eventInfo.scoreMutipleCharacterId2);
		} else {
			additionItem2.SetActive (false);
		}

		if (eventInfo.scoreMutipleCharacterId3 != -1) {
			additionItem3.SetActive (true);
			additionItem3.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = eventInfo.characterScoreMutiple3.ToString ();
			BasicInfoCardShow (additionItem3.transform, eventInfo.scoreMutipleCharacterId3);
		} else {
			additionItem3.SetActive (false);
		}

		if (eventInfo.scoreMutipleCharacterId4 != -1) {
			additionItem4.SetActive (true);
			additionItem4.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = eventInfo.characterScoreMutiple4.ToString ();
			BasicInfoCardShow (additionItem4.transform, eventInfo.scoreMutipleCharacterId4);
		} else {
			additionItem4.SetActive (false);
		}

		eventDetails.transform.GetChild (1).GetComponent<EventMilestoneRefresh> ().RefreshMilestone (eventInfo, EventLocalService.isNormalDetailPage);


		// One panel per final-rank prize entry; each entry must have at least two rankPrize items,
		// since indexes 0 and 1 are read.
		for (int i = 0; i < eventInfo.eventFinalRankPrize.Count; i++) {
			GameObject additionPanel = (GameObject)Instantiate (Resources.Load ("UI/Event/RankPrizeRankPanel"));
			additionPanel.name = i.ToString ();
			additionPanel.transform.parent = eventPrizeShow.transform;
			additionPanel.transform.localPosition = new Vector3 (initialPosition.x + 53.5f, initialPosition.y - i * eventIntervalY, initialPosition.z);
			additionPanel.transform.localScale = Vector3.one;

			// Shown as the rank range, such as "1 ~ " followed by "10".
			additionPanel.transform.GetChild (1).GetComponent<UILabel> ().text = eventInfo.eventFinalRankPrize [i].rankStart.ToString () + " ~ ";

			additionPanel.transform.GetChild (2).GetComponent<UILabel> ().text = eventInfo.eventFinalRankPrize [i].rankEnd.ToString ();

			// The first letter of the first prize's type picks the layout: "t" uses sprites from
			// GetRewardSprite, while "c", "b" and "p" place a reward object.
			var prizeType = eventInfo.eventFinalRankPrize [i].rankPrize [0].type.Substring (0, 1);
			if (prizeType.Equals ("t")) {

				string[] temp = RewardService.GetRewardSprite (eventInfo.eventFinalRankPrize [i].rankPrize [0].type);

				// For t011 to t014 the sprite goes in child 3 at 83 by 82 with the name from
				// temp[0] in child 4; t013 and t014 then resize it to 70 by 83.
				if (eventInfo.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t011") || eventInfo.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t012") ||
				    eventInfo.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t013") || eventInfo.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t014")) {
				
					GameObject typeObj = additionPanel.transform.GetChild (3).gameObject;
					typeObj.GetComponent<UISprite> ().spriteName = temp [1];
					typeObj.transform.localPosition = new Vector3 (-103.5f, 23, 0);
					typeObj.GetComponent<UISprite> ().width = 83;
					typeObj.GetComponent<UISprite> ().height = 82;
					additionPanel.transform.GetChild (4).GetComponent<UILabel> ().text = temp [0];
					if (eventInfo.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t013") || eventInfo.eventFinalRankPrize [i].rankPrize [0].type.Equals ("t014")) {
						typeObj.GetComponent<UISprite> ().width = 70;
						typeObj.GetComponent<UISprite> ().height = 83;

					}
				} else {
					// Other "t" types use the compact child 9, with the sprite and count, and
					// destroy children 3 and 4.
					additionPanel.transform.GetChild (9).GetChild (1).GetComponent<UISprite> ().spriteName = temp [1];
					additionPanel.transform.GetChild (9).GetChild (0).GetComponent<UILabel> ().text = eventInfo.eventFinalRankPrize [i].rankPrize [0].count.ToString ();
					additionPanel.transform.GetChild (9).gameObject.SetActive (true);
					Destroy (additionPanel.transform.GetChild (3).gameObject);
					Destroy (additionPanel.transform.GetChild (4).gameObject);

				}


			} else {
				// For reward objects, child 3's own sprite is hidden and the object sits inside
				// it.
				additionPanel.transform.GetChild (3).GetComponent<UISprite> ().enabled = false;
				GameObject prizeObj = RewardService.GetRewardGameObject (eventInfo.eventFinalRankPrize [i].rankPrize [0].type);
				if (prizeType.Equals ("c")) {
					prizeObj.transform.parent = additionPanel.transform.GetChild (3).transform;
					prizeObj.transform.localScale = new Vector3 (0.62f, 0.62f, 0.62f);
					prizeObj.transform.localPosition = Vector3.zero;
					prizeObj.transform.localPosition = new Vector3 (prizeObj.transform.localPosition.x - 11f, prizeObj.transform.localPosition.y - 7.5f, prizeObj.transform.localPosition.z);
					GameObject digitObj = prizeObj.transform.GetChild (0).gameObject;
					// Each reward prefab keeps its count label at a different child index (0 for
					// "c", 7 for "b", 5 for "p"); its text is copied to child 4 and the original
					// label destroyed.
					additionPanel.transform.GetChild (4).GetComponent<UILabel> ().text = digitObj.GetComponent<UILabel> ().text;
					Destroy (digitObj);
				} else if (prizeType.Equals ("b")) {
					prizeObj.transform.parent = additionPanel.transform.GetChild (3).transform;
					prizeObj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
					prizeObj.transform.localPosition = Vector3.zero;
					prizeObj.transform.localPosition = new Vector3 (prizeObj.transform.localPosition.x - 3f, prizeObj.transform.localPosition.y - 15f, prizeObj.transform.localPosition.z);
					GameObject digitObj = prizeObj.transform.GetChild (7).gameObject;
					additionPanel.transform.GetChild (4).GetComponent<UILabel> ().text = digitObj.GetComponent<UILabel> ().text;
					Destroy (digitObj);
				} else if (prizeType.Equals ("p")) {
					prizeObj.transform.parent = additionPanel.transform.GetChild (3).transform;
					prizeObj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
					prizeObj.transform.localPosition = Vector3.zero;
					prizeObj.transform.localPosition = new Vector3 (prizeObj.transform.localPosition.x, prizeObj.transform.localPosition.y - 20f, prizeObj.transform.localPosition.z);
					GameObject digitObj = prizeObj.transform.GetChild (5).gameObject;
					additionPanel.transform.GetChild (4).GetComponent<UILabel> ().text = digitObj.GetComponent<UILabel> ().text;
					Destroy (digitObj);
				}
			}


			// The second prize goes in child 5, as a sprite for "t" types, otherwise as a reward
			// object at half scale, with its count in child 6.
			if (eventInfo.eventFinalRankPrize [i].rankPrize [1].type.Substring (0, 1).Equals ("t")) {
				string[] temp = RewardService.GetRewardSprite (eventInfo.eventFinalRankPrize [i].rankPrize [1].type);
				additionPanel.transform.GetChild (5).GetComponent<UISprite> ().spriteName = temp [1];
			} else {
				additionPanel.transform.GetChild (5).GetComponent<UISprite> ().enabled = false;
				GameObject temp = RewardService.GetRewardGameObject (eventInfo.eventFinalRankPrize [i].rankPrize [1].type);
				temp.transform.parent = additionPanel.transform.GetChild (5).transform;
				temp.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				temp.transform.localPosition = Vector3.zero;
			}

			additionPanel.transform.GetChild (6).GetComponent<UILabel> ().text = eventInfo.eventFinalRankPrize [i].rankPrize [1].count.ToString ();

			// Child 8 is hidden on the last panel only; with three entries only panel 2 hides it.
			if (i == eventInfo.eventFinalRankPrize.Count - 1) {
				additionPanel.transform.GetChild (8).gameObject.SetActive (false);
			}

		} 

		GameObject eventLimitButtonController = eventDetailController.transform.GetChild (2).gameObject;
		// Shown as remaining over limit, such as "2/5".
		eventLimitButtonController.transform.GetChild(0).GetComponent<UILabel> ().text = eventLocalService.GetEventLimitCount (eventInfo).ToString () + "/" + eventInfo.limitCount.ToString ();

	}

	/// <summary>
	/// Shows a particle effect on the multiplier display for two seconds, then destroys it.
	/// </summary>
	private System.Collections.IEnumerator  OpenTexiao()
	{
		GameObject renwushutexiao = (GameObject)Instantiate (Resources.Load ("particles/fengshujiacheng_yuanguang"));
		renwushutexiao.transform.parent = teamController.transform.GetChild (0).transform;
		renwushutexiao.transform.localScale = Vector3.one;
		renwushutexiao.transform.localPosition = new Vector3 (0.5f, -43.4229f, -120f);
		yield return new WaitForSeconds (2.0f);
		Destroy (renwushutexiao);
	}

	/// <summary>
	/// Redraws the multiplier value and the three lineup slots; any existing cards are destroyed
	/// first.
	/// </summary>
	private void RefreshTeamBox() {

		GameObject memberController = teamController.transform.GetChild (1).GetChild (0).gameObject;

		GameObject memberSlotStatusController = teamController.transform.GetChild (1).GetChild (1).gameObject;


		//更新加成数值
		bool isScoreMultiplierChange = ServiceFactory.SharedFactory.GetUserInfoService ().GetScoreMultiplierIsChange();
		// The change flag is read before SetLastScoreMultiplier stores the current base value.
		float scoreMultiplier = ServiceFactory.SharedFactory.GetUserInfoService().GetBaseScoreMultiplier();
		ServiceFactory.SharedFactory.GetUserInfoService ().SetLastScoreMultiplier (scoreMultiplier);
		// Formatted to one decimal place: 1.5 shows "1.5", 2 shows "2.0".
		teamController.transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<UILabel>().text = scoreMultiplier.ToString("f1");
		if (isScoreMultiplierChange) {
			StartCoroutine (OpenTexiao ());
		}
		for(int i = 0; i < memberController.transform.childCount; i++){
			Destroy (memberController.transform.GetChild (i).gameObject);
		}

		int[] lineup = ServiceFactory.SharedFactory.GetLineUpService ().GetLineUp();
		// The lineup must have at least three entries; -1 means an empty slot, which gets no card.
		for (int i = 0; i < 3; i++) {
			
			bool isClose = ServiceFactory.SharedFactory.GetLineUpService ().GetSlotStatusIsUnLock (i);
			// Child 0 is shown when GetSlotStatusIsUnLock returns true for the slot, child 1 when
			// it returns false.
			memberSlotStatusController.transform.GetChild (i).GetChild(0).gameObject.SetActive (isClose);
			memberSlotStatusController.transform.GetChild (i).GetChild(1).gameObject.SetActive (!isClose );

			if (lineup [i] != -1) {
				
				GameObject playerCard = (GameObject)Instantiate (Resources.Load ("UI/Player/PlayerCard"));
				playerCard.name = i.ToString ();
				playerCard.transform.parent = memberController.transform;
				playerCard.transform.localPosition = new Vector3 (teamInitialPosition.x + i * teamIntervalX, teamInitialPosition.y, teamInitialPosition.z);
				playerCard.transform.localScale = new Vector3 (0.56f,0.56f,0.56f);
				// The same components are removed as on the card books, leaving a display-only
				// card.
				Destroy (playerCard.transform.GetComponent<MyButton> ());
				Destroy (playerCard.transform.GetComponent<tk2dUIItem> ());
				Destroy (playerCard.transform.GetComponent<BoxCollider> ());
				Destroy (playerCard.transform.GetComponent<UIDragScrollView> ());
				playerCard.transform.GetComponent<CardSelfControl> ().CardSelfRenewal (ServiceFactory.SharedFactory.GetCardService ().GetCard (lineup[i]), CardStatus.NORMAL);
	
			} 
		}


	}

	/// <summary>
	/// Runs after the PRE_GO step: records the underway event, resets milestone tasks, uses an
	/// attempt, plays the attempt effect, waits 0.6 seconds so it can be seen, then starts the
	/// event game.
	/// </summary>
	private IEnumerator ActualStartEventGame() {
		EventInfo eventInstance = eventLocalService.GetAssignEventInfo (eventId);
		eventLocalService.SaveUnderwayEventId (eventInstance.eventId);

		// Milestone tasks are reduced, then one task is added per landmark prize index, from 0 up
		// to eventLandMarkPrize.Count - 1.
		taskService.ReduceEventMilestoneTask ();


		for (int i = 0; i < eventInstance.eventLandMarkPrize.Count; i++) {
			taskService.AddEventMilestoneTask (eventLocalService.GetAssignEventTask (eventLocalService.GetEventTaskIdByEventId (eventInstance.eventId, i)));
		}

		//不是新手开启赛事减次数
		if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1) {
			// An attempt is used only when the guide index is -1; for example 3 attempts become 2,
			// and the label then reads "2/limit".
			int limitCount = eventLocalService.GetEventLimitCount (eventInstance);
			eventLocalService.SetEventLimitCount (eventInstance, limitCount - 1);
		}
		//打开次数减少动画

		GameObject texiao = (GameObject)Instantiate (Resources.Load ("particles/saishitiaozhancishu"));
		// The effect's parent is found by the object name "0-limitCount"; if none exists, Find
		// returns null and the next lines throw.
		GameObject texiaoParent = GameObject.Find ("0-limitCount").gameObject;
		texiao.transform.parent = texiaoParent.transform;
		texiao.transform.localScale = Vector3.one;
		texiao.transform.localPosition = new Vector3 (0, 0, 0);


		eventDetailController.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = eventLocalService.GetEventLimitCount(eventInstance).ToString() + "/" + eventInstance.limitCount.ToString();


		yield return new WaitForSeconds (0.6f);

		ServiceFactory.SharedFactory.GetGameModeService ().SetLastGameMode (8);
		// The preloader is shown and MyButton.isFreeze is cleared before StartGame is called.
		preloader.SetActive (true);
		MyButton.isFreeze = false;
		ServiceFactory.SharedFactory.GetSkillService ().SetAllGameSkillList ();
		ServiceFactory.SharedFactory.GetToolService ().UseMyseriousBox ();

		GameStarter.SharedGameStarter.StartGame(GameModeService.EVENT_MODE);

		yield return null;


	}


	/// <summary>
	/// The first call in NORMAL with at least one attempt left moves to PRE_GO and shows the prop
	/// layout; with none left it shows a popup and stays in NORMAL. A call in any other step starts
	/// the game.
	/// </summary>
	public void StartEventGame() {
		EventInfo eventInstance = eventLocalService.GetAssignEventInfo (eventId);
		if (eventDetailStep == EventDetailStep.NORMAL) {

			int limitCount = eventLocalService.GetEventLimitCount (eventInstance);
			if (limitCount >= 1) {
				eventDetailStep = EventDetailStep.PRE_GO;

				eventDetailController.transform.GetChild (7).GetComponent<UILabel> ().text = "赛事道具";
				eventDetailController.transform.GetChild (0).gameObject.SetActive (false);
				eventDetailController.transform.GetChild (1).gameObject.SetActive (true);
				eventDetailController.transform.GetChild (1).GetChild (0).GetChild (0).gameObject.SetActive (false);
				eventDetailController.transform.GetChild (4).gameObject.SetActive (false);
				eventDetailController.transform.GetChild (5).gameObject.SetActive (true);
			} else {
				Debug.Log ("Don't have limit Count");

				Vector3 popupPos = new Vector3 (0, -260, 0);

				// limitType 2 gets the second message; every other value gets the first.
				if (eventInstance.limitType != 2) {
					ConmonPop.passShowSimpleMessage (this, popupPos, "今日挑战次数已用尽~",true);
				} else {
					ConmonPop.passShowSimpleMessage (this, popupPos, "挑战次数已用尽~",true);
				}
				
			}

		} else {
			StartCoroutine (ActualStartEventGame ());	
		}
	}



	/// <summary>
	/// Restores the title and the NORMAL panel layout after PRE_GO; it uses no attempt and has no
	/// effect on event data.
	/// </summary>
	public void ReturnToNormal() {
		eventDetailStep = EventDetailStep.NORMAL;
		eventDetailController.transform.GetChild (7).GetComponent<UILabel> ().text = "赛事详情";
		eventDetailController.transform.GetChild (0).gameObject.SetActive (true);
		eventDetailController.transform.GetChild (1).gameObject.SetActive (false);
		eventDetailController.transform.GetChild (1).GetChild (0).GetChild (0).gameObject.SetActive (false);
		eventDetailController.transform.GetChild (4).gameObject.SetActive (true);
		eventDetailController.transform.GetChild (5).gameObject.SetActive (false);
	}

}
