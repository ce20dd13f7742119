/*
 * Shows the event ranking pop-up. When the show notification arrives, it rebuilds the page from a
 * prefab, picks the normal or return layout, asks the server for the ranks around the current user
 * and, once the answer arrives, fills one row per entry. The entries are kept in display order in
 * allEventRankList, which RefreshRankRow reads by index. Rows get medal and frame sprites from Top
 * and ResetJinPai, and team cards from ShowTeam, which reads the player table loaded in Start.
 * Long lists get an EventRankListWrapContent and are scrolled toward the user's row.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

//The pop-up panel to show Event rank page
public class EventRankPanelActiveController : MonoBehaviour {


	private IEventService eventService;
	private IEventLocalService eventLocalService;
	private Vector3 initialPosition;
	private GameObject eventRankController;
	private GameObject eventNormalMode;
	private GameObject eventReturnMode;
	private GameObject eventRankListNormal;
	private GameObject eventRankListReturn;
	private int currentEventId;
	private GameObject currentEventRankList;
	/// <summary>
	/// Vertical distance between rank rows; Refresh gives each wrap the same value as its itemSize
	/// (85).
	/// </summary>
	private float IntervalY = 85;
	/// <summary>
	/// Notification data key for the page mode; the show handler casts its value to int and then to
	/// EventRankMode.
	/// </summary>
	public static string EVENT_RANK_PAGE_MODE_KEY = "EVENT_RANK_PAGE_MODE_KEY";

	

	/// <summary>
	/// playersDatas must be loaded before ShowTeam runs, because ShowTeam reads each card's topStar
	/// from it.
	/// </summary>
	void Start () {
		playersDatas = PlayerDataProvider.getPlayers();
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.EVENT_RANK_PAGE.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.EVENT_RANK_PAGE.ToString());
	}

	/// <summary>
	/// Local x of the first team card; ShowTeam moves each later card 48 units to the right.
	/// </summary>
	private Vector3 initialPositionTeam = new Vector3(-48, 0, 0);
	private GameObject eventRank;
	private List<EventRank> allEventRankList;
    private int rankhigherRanksLength;
	/// <summary>
	/// Null unless the last Refresh added a wrap component; RankRetrieved only scrolls when it is
	/// set.
	/// </summary>
	private EventRankListWrapContent wrap;
	JsonData playersDatas;
	//初始化数据
	void InitializeData() {
        // The page container must be child 0 here, which is why the show handler detaches the old
        // children before creating a new one.
        eventRankController = this.transform.GetChild(0).gameObject;

        // The particle effect is added only if child 2 does not already hold an object with that
        // name, so it is never added twice.
        if (eventRankController.transform.GetChild(2).FindChild("saishihuizhang") == null)
        {
            GameObject effectlize = (GameObject)Object.Instantiate(Resources.Load("particles/saishihuizhang"));
            effectlize.name = "saishihuizhang";
            effectlize.transform.parent = eventRankController.transform.GetChild(2).transform;
            effectlize.transform.localScale = Vector3.one;
            effectlize.transform.localPosition = Vector3.zero;
            effectlize.transform.localPosition = new Vector3(1.097239f, 228.3307f, -140.0099f);
        }
		eventService = ServiceFactory.SharedFactory.GetEventService();
		eventLocalService = ServiceFactory.SharedFactory.GetEventLocalService();
		eventNormalMode = eventRankController.transform.GetChild(0).gameObject;
		eventReturnMode = eventRankController.transform.GetChild(1).gameObject;
		eventRankListNormal = eventRankController.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
		eventRankListReturn = eventRankController.transform.GetChild(1).GetChild(0).GetChild(0).gameObject;
        Debug.Log("InitializeData!");
	}

    //显示赛事排名界面
	public void UiNavigationShowEVENT_RANK_PAGE(Notification notif) {
		// Destroy takes effect later, so DetachChildren is needed to remove the old page at once
		// and let the new container become child 0.
		if (this.transform.childCount>0) {
			for (int i = 0; i < this.transform.childCount; i++) {
				Destroy(this.transform.GetChild(i).gameObject);
			}
			this.transform.DetachChildren();
		}
		eventRank = Instantiate(Resources.Load("PagePrefab/EventRankPageContainer")) as GameObject;
		eventRank.transform.parent = this.transform;
		eventRank.transform.localScale = Vector3.one;
		// The page is kept far off screen until RankRetrieved moves it to the origin, once the
		// rank data exists.
		eventRank.transform.localPosition = new Vector3(9999,0,9999);
		InitializeData();

		// Both keys must be present in the notification data with int-convertible values; the
		// button sends EventRankMode.NORMAL.
		int eventId = (int)notif.data[EventPageActiveController.EVENT_ID_KEY];
        EventRankMode eventRankMode = (EventRankMode)(int)notif.data[EVENT_RANK_PAGE_MODE_KEY];
		EventInfo eventInfo=eventLocalService.GetAssignEventInfo(eventId);
        currentEventId = eventId;
		if(eventRankMode==EventRankMode.NORMAL)
		{
			eventNormalMode.SetActive(true);
			eventReturnMode.SetActive(false);
			currentEventRankList=eventRankListNormal;
		}
        else if (eventRankMode == EventRankMode.RETURN)
        {
			eventNormalMode.SetActive(false);
			eventReturnMode.SetActive(true);
			currentEventRankList=eventRankListReturn;
		}
		// The rank request runs asynchronously; the loading panel shown below stays up until
		// RankRetrieved hides it.
		EventServiceAsync eventServiceAsync = new EventServiceAsync ();
		int userId = ServiceFactory.SharedFactory.GetUserService ().GetUserId ();
		eventServiceAsync.getRank(userId,eventId,GotRankResultCallback);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_SHOW);
	}
	
	public void GotRankResultCallback(NearByRank near)
	{
		// If no ranking comes back, the page is filled from a direct GetRank call with fixed
		// arguments instead.
		if(near == null)
		{
			Debug.LogError("error retrieving near by rank!");
			// The coroutine is started inside the queued action rather than directly in this
			// callback.
			DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {
				StartCoroutine(RankRetrieved(ServiceFactory.SharedFactory.GetEventService().GetRank(1,1)));
			});
		}
		else
		{
			DoOnMainThread.ExecuteOnMainThread.Enqueue (() => {
				StartCoroutine(RankRetrieved(near));
			});
		}
	}


	IEnumerator RankRetrieved(NearByRank nearByRank)
	{
		eventRank.transform.localPosition = Vector3.zero;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_LOADING_JUHUA_PANEL_HIDE);
		Refresh(currentEventId,currentEventRankList,nearByRank);
		// Scrolling waits 0.1 seconds after the rows are built.
		yield return new WaitForSeconds (.1f);
		// Only lists with a wrap and more than 7 entries are scrolled. With 5 higher and 4 lower entries (10
		// in all), the call is UiWrapWithLong(6), where 6 is the player's index plus one.
		if (wrap != null && nearByRank.higherRanks.Count + nearByRank.lowerRanks.Count + 1 > 7) {
			if(nearByRank.higherRanks.Count >3&&nearByRank.lowerRanks.Count>3)
			{
				Debug.LogError(nearByRank.higherRanks.Count);
				wrap.UiWrapWithLong(nearByRank.higherRanks.Count + 1);
			}
			else
			{
				// With three or fewer higher ranks nothing is scrolled. Otherwise the lower side
				// is short: 6 higher and 2 lower ranks give 9 entries in return mode, so
				// UiWrapWithLong(9 - 3 = 6).
				if(nearByRank.higherRanks.Count <= 3)
				{
					
				}
				else
				{
					wrap.UiWrapWithLong(allEventRankList.Count-3);
				}
			}
		}
	}
	
	// 隐藏赛事排名界面
	public void UiNavigationHideEVENT_RANK_PAGE() {
		// Destroys the page container that the show handler created as child 0.
		Destroy(this.transform.GetChild(0).gameObject);
	}

    //刷新Rank界面上按昵称、名次、奖牌、积分等数据
	public void RefreshRankRow (GameObject rankRow, int rowIdx)
	{
		UILabel labelNickname = rankRow.transform.GetChild(0).GetComponent<UILabel>();
		UILabel labelRank = rankRow.transform.GetChild(1).GetChild(1).GetComponent<UILabel>();
		UISprite spriteMedal = rankRow.transform.GetChild(1).GetChild(0).GetComponent<UISprite>();
		UISprite spriteRankCard = rankRow.transform.GetChild(2).GetChild(0).GetComponent<UISprite>();
		UISprite spriteRankbg = rankRow.transform.GetChild(2).GetChild(1).GetComponent<UISprite>();
		UILabel labelScore = rankRow.transform.GetChild(3).GetComponent<UILabel>();
		UILabel scoreStar=rankRow.transform.GetChild(5).GetChild(0).GetChild(0).GetComponent<UILabel>();

		labelNickname.text = allEventRankList [rowIdx].user.name;
		labelRank.text = (rowIdx + 1).ToString();
		labelScore.text = string.Format("{0:#,0}",allEventRankList [rowIdx].eventScore);
		scoreStar.text=allEventRankList[rowIdx].scoreMultiple.ToString("f1");
		ShowTeam (allEventRankList [rowIdx], rankRow);
		if(allEventRankList[rowIdx].user.id == ServiceFactory.SharedFactory.GetUserService().GetUserId())
		{
			rankRow.transform.GetChild(6).GetChild(0).gameObject.SetActive(false);
			rankRow.transform.GetChild(6).GetChild(1).gameObject.SetActive(true);
			spriteRankbg.spriteName = "saishipaihang_kuang_tuhaojin";
		}
		else
		{
			rankRow.transform.GetChild(6).GetChild(0).gameObject.SetActive(true);
			rankRow.transform.GetChild(6).GetChild(1).gameObject.SetActive(false);
		}
		ResetJinPai (rowIdx, rankRow);
	}

	private void Refresh(int eventId,GameObject eventRankList,NearByRank nearByRank)
	{
		// Only x and z of this position are used; each row's y is computed from its index.
		initialPosition=new Vector3(0,285,0);

		// Rows left over from an earlier refresh are removed before new ones are built.
		for(int i = 0; i < eventRankList.transform.childCount; ++i)
		{
			Destroy(eventRankList.transform.GetChild(i).gameObject);
		}
		Debug.Log ("user rank "+nearByRank.userSelf.user.id);
		Debug.Log ("aa "+nearByRank.higherRanks);
		Debug.Log ("bb "+nearByRank.lowerRanks);
		allEventRankList=new List<EventRank>();
		wrap = null;

		// Builds the display order: higher ranks reversed, then the user, then lower ranks. With
		// higherRanks [A, B] and lowerRanks [C], the list is [B, A, self, C].
		for(int i=0;i<nearByRank.higherRanks.Count+nearByRank.lowerRanks.Count+1;i++)
		{
			if(i<nearByRank.higherRanks.Count)
			{
				int j=nearByRank.higherRanks.Count-i-1;
				allEventRankList.Add(nearByRank.higherRanks[j]);
			}
			else if(i==nearByRank.higherRanks.Count)
			{
				allEventRankList.Add(nearByRank.userSelf);
			}
			else if(i>nearByRank.higherRanks.Count&&i<nearByRank.lowerRanks.Count+nearByRank.higherRanks.Count+1)
			{
				allEventRankList.Add(nearByRank.lowerRanks[i-nearByRank.higherRanks.Count-1]);
			}
		}
        // The normal layout shows at most 9 rows and the return layout at most 8; shorter lists
        // get one row per entry.
        int rankItemCount = 0;
		if(currentEventRankList==eventRankListNormal)
		{
            if (nearByRank.higherRanks.Count + nearByRank.lowerRanks.Count + 1 > 9)
		    {
                rankItemCount = 9;
            }
		    else
		    {
                rankItemCount = nearByRank.higherRanks.Count + nearByRank.lowerRanks.Count + 1;
            }
		}
		else
		{
            if (nearByRank.higherRanks.Count + nearByRank.lowerRanks.Count + 1 > 8)
			{
                rankItemCount = 8;
            }
			else
			{
                rankItemCount = nearByRank.higherRanks.Count + nearByRank.lowerRanks.Count + 1;
            }
		}
        // A wrap is added to the normal list above 9 entries and to the return list above 5. Its
        // index range runs from -(count - 1) to 0, so 12 entries give -11 to 0.
        if (nearByRank.higherRanks.Count + nearByRank.lowerRanks.Count + 1 > 9 &&currentEventRankList==eventRankListNormal)
		{
	        wrap = eventRankListNormal.gameObject.AddComponent<EventRankListWrapContent>();
			wrap.itemSize = 85;
			wrap.minIndex = -(allEventRankList.Count - 1);
			wrap.maxIndex = 0;
		}
		else if(nearByRank.higherRanks.Count + nearByRank.lowerRanks.Count + 1 > 5&&currentEventRankList==eventRankListReturn)
		{
			wrap = eventRankListReturn.gameObject.AddComponent<EventRankListWrapContent>();
			wrap.itemSize = 85;
			wrap.minIndex = -(allEventRankList.Count - 1);
			wrap.maxIndex = 0;
		}


        for (int i = 0; i < rankItemCount; i++)
        {
            GameObject rankRow = (GameObject)Object.Instantiate(Resources.Load("UI/Event/NearByRank"));
			rankRow.name = i.ToString();
			rankRow.transform.parent = eventRankList.transform;
            // Row i sits at y = -i * 85, so row 3 is at -255.
            rankRow.transform.localPosition = new Vector3(initialPosition.x, (-i * IntervalY), initialPosition.z);
            rankRow.transform.localScale = Vector3.one;

			UILabel labelNickname = rankRow.transform.GetChild(0).GetComponent<UILabel>();
			UILabel labelRank = rankRow.transform.GetChild(1).GetChild(1).GetComponent<UILabel>();
			UISprite spriteMedal = rankRow.transform.GetChild(1).GetChild(0).GetComponent<UISprite>();
			UISprite spriteRankCard = rankRow.transform.GetChild(2).GetChild(0).GetComponent<UISprite>();
			UISprite spriteRankbg = rankRow.transform.GetChild(2).GetChild(1).GetComponent<UISprite>();
			UILabel labelScore = rankRow.transform.GetChild(3).GetComponent<UILabel>();
			UILabel scoreStar=rankRow.transform.GetChild(5).GetChild(0).GetChild(0).GetComponent<UILabel>();
			
			rankhigherRanksLength = nearByRank.higherRanks.Count;

			// Uses the same order as allEventRankList. The rank label is the row position plus
			// one, not a rank read from the entry.
			if(i < nearByRank.higherRanks.Count)
			{
				int j=nearByRank.higherRanks.Count-i-1;
				labelNickname.text = nearByRank.higherRanks[j].user.name;
				labelRank.text = (i+1).ToString();
				labelScore.text = string.Format("{0:#,0}",nearByRank.higherRanks[j].eventScore);
				scoreStar.text=nearByRank.higherRanks[j].scoreMultiple.ToString("f1");
				Debug.Log(wrap+"            wrap");
				ShowTeam(nearByRank.higherRanks[j],rankRow);
			}
			else if(i==nearByRank.higherRanks.Count)
			{
				Debug.Log(wrap+"            wrap");
				labelNickname.text = nearByRank.userSelf.user.name;
				labelRank.text = (i+1).ToString();
				labelScore.text = string.Format("{0:#,0}",nearByRank.userSelf.eventScore);
				scoreStar.text=nearByRank.userSelf.scoreMultiple.ToString("f1");
				ShowTeam(nearByRank.userSelf,rankRow);
				rankRow.transform.GetChild(6).GetChild(0).gameObject.SetActive(false);
				rankRow.transform.GetChild(6).GetChild(1).gameObject.SetActive(true);
				spriteRankbg.spriteName = "saishipaihang_kuang_tuhaojin";
			}
			else if(i>nearByRank.higherRanks.Count&&i<nearByRank.lowerRanks.Count+nearByRank.higherRanks.Count+1)
			{
				Debug.Log(wrap+"            wrap");
				labelNickname.text = nearByRank.lowerRanks[i-nearByRank.higherRanks.Count-1].user.name;
				labelRank.text = (i+1).ToString();
				labelScore.text = string.Format("{0:#,0}",nearByRank.lowerRanks[i-nearByRank.higherRanks.Count-1].eventScore);
				scoreStar.text=nearByRank.lowerRanks[i-nearByRank.higherRanks.Count-1].scoreMultiple.ToString("f1");
				ShowTeam(nearByRank.lowerRanks[i-nearByRank.higherRanks.Count-1],rankRow);
			}

			// Adds the medal and colored frame for the first three rows.
			Top (i, rankRow);
		}
	}


	/// <summary>
	/// From index 3 upward, shows the rank text and the object next to it, and hides the medal and
	/// frame. For the first three indexes, Top applies the medals.
	/// </summary>
	private void ResetJinPai (int index, GameObject temp)
	{
		if (index >= 3) {
			temp.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
			temp.transform.GetChild(1).GetChild(2).gameObject.SetActive(true);
			temp.transform.GetChild(2).GetChild(1).gameObject.SetActive(false);
			temp.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
		} else {
			Top (index, temp);
		}
	}


	/// <summary>
	/// Indexes 0, 1 and 2 get the gold, silver and bronze medal and frame sprites, with the rank
	/// text hidden. Larger indexes are left unchanged.
	/// </summary>
	private void Top(int index,GameObject container)
	{
		if(index < 3)
		{
			container.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
			container.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
			container.transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
			if(index == 0)
			{
				container.transform.GetChild(2).GetChild(1).GetComponent<UISprite>().spriteName = "saishipaihang_kuang_jinse";
				container.transform.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = "saishipaihang_jinpai";
			}
			else if(index == 1)
			{
				container.transform.GetChild(2).GetChild(1).GetComponent<UISprite>().spriteName = "saishipaihang_kuang_yinse";
				container.transform.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = "saishipaihang_yinpai";
			}
			else if(index == 2)
			{
				container.transform.GetChild(2).GetChild(1).GetComponent<UISprite>().spriteName = "saishipaihang_kuang_tongse";
				container.transform.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = "saishipaihang_tongpai";
			}
		}
	}

    //在每一个滚动条上显示team信息
	private void ShowTeam (EventRank eventRank, GameObject nbrcontainer)
	{
		float interval = 48;
		// Old cards are destroyed and detached, so the container is empty before the new cards are
		// added.
		Transform PlayerCardContainer = nbrcontainer.transform.GetChild(4);
		for (int i = 0; i < PlayerCardContainer.transform.childCount; i++) {
			Destroy(PlayerCardContainer.transform.GetChild(i).gameObject);
		}
		PlayerCardContainer.transform.DetachChildren ();

		// At most three team members are shown. Entries with characterId -1 are skipped but keep
		// their slot, so the card for member 2 still sits at x = -48 + 2 * 48 = 48.
		int cardItemCount = eventRank.team.Count <= 3 ? eventRank.team.Count : 3;
		for(int i = 0; i < cardItemCount; ++i)
		{
			if(eventRank.team[i].characterId != -1)
			{
				GameObject PlayerCard = (GameObject)Object.Instantiate(Resources.Load("UI/Player/PlayerCard"));
				PlayerCard.name = i.ToString();
				PlayerCard.transform.parent = PlayerCardContainer;
				PlayerCard.transform.localPosition = new Vector3(initialPositionTeam.x + i * interval, 0, 0);
				PlayerCard.transform.localScale = new Vector3(0.35f, 0.35f, 0.35f);
				// The button, collider and drag components are removed from this display copy of
				// the card.
				UnityEngine.Object.Destroy(PlayerCard.transform.GetComponent<MyButton>());
				UnityEngine.Object.Destroy(PlayerCard.transform.GetComponent<tk2dUIItem>());
				UnityEngine.Object.Destroy(PlayerCard.transform.GetComponent<BoxCollider>());
				UnityEngine.Object.Destroy(PlayerCard.transform.GetComponent<UIDragScrollView>());
				PlayerCard.transform.GetChild(3).gameObject.SetActive(false);
				Card currentCard = new Card();

				currentCard.characterId=eventRank.team[i].characterId;
				// topStar comes from the player table loaded in Start, indexed by characterId.
				currentCard.topStar=int.Parse(playersDatas[eventRank.team[i].characterId]["topStar"].ToString());
				PlayerCard.transform.GetComponent<CardSelfControl>().CardSelfRenewal(currentCard,CardStatus.NORMAL);
			}
		}
	}
}
