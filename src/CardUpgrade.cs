/*
 * Drives a card bag's upgrade (feed other cards into the default card) and evolution modes, using
 * the shared GeneralControler.bagStatus as a three-state switch between NORMAL, UPGRADE and
 * EVOLUTION. RefreshUpdatepageUpdate and Evolution each work as a toggle: the first call from
 * NORMAL enters the mode and re-marks every card, and the next call confirms it. Confirm routes to
 * whichever mode is active, and Cancel restores the NORMAL card statuses. Card selections come
 * from GeneralControler.selectCards, and card objects from PlayerPageBag.IdToGameObject. Results
 * reach other UI parts through NotificationCenter posts and the static experience and level
 * fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardUpgrade : MonoBehaviour {

	
	/// <summary>
	/// Default card's exp after the last confirmed feed. It is written only when at least one card
	/// was fed.
	/// </summary>
	public static int laterExp;
	/// <summary>
	/// Levels gained by the last feed, later level minus earlier level; for example, level 5 fed up
	/// to level 8 gives 3.
	/// </summary>
	public static int updateLevel;
	/// <summary>
	/// Default card's exp and level taken just before FeedCards runs, so they pair with laterExp
	/// and updateLevel.
	/// </summary>
	public static int beforeExp=0;
	public static int beforeLevel;
	
	/// <summary>
	/// Particle object made when an evolution starts, and destroyed by WaitForEvolution once the
	/// 4-second wait ends.
	/// </summary>
	private GameObject jieJieTeXiao;
	
	// Use this for initialization
	void Start () {
		// Registers for the cancel and the upgrade-toggle notifications.
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_UPGRADE_CANCEL);
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_REFRESH_UPDATEPAGE_UPDATE);
	}

	/// <summary>
	/// First call from NORMAL enters UPGRADE, and the next call confirms or ends it. In EVOLUTION
	/// status the price-refresh notification is still posted, but nothing else happens.
	/// </summary>
	public void RefreshUpdatepageUpdate ()
	{
		int teamNumber=ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
		int defaultCardId=ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id;
		
		// Keys are copied so that entries can be removed from IdToGameObject inside the loops
		// below. This copy is taken once and used by both branches.
		IList<int> keyList= new List<int>(PlayerPageBag.IdToGameObject.Keys);

		//状态跳转
		//跳转到升级
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPGRADE_PRICE);
		if(GeneralControler.bagStatus==BagStatus.NORMAL)
		{	


			transform.GetChild(2).gameObject.SetActive(true);
			transform.GetChild(0).gameObject.SetActive(false);
			
			// Card holders are reset before each card object is renewed, and then team and
			// default-card marks are laid on top. Later ChangeCardStatus calls override the
			// earlier generic status.
			PlayerPageBag.SetAllCardHolderStatus(CardStatus.UPGRADE_CHOSE_CANCEL);


			foreach(int key in keyList)
			{
				GameObject cardObject=PlayerPageBag.IdToGameObject[key];

				// Objects named NOT_USED_KEY are dropped from the map instead of being renewed.
				if(cardObject.name.Equals(PlayerPageBag.NOT_USED_KEY))
				{
					PlayerPageBag.IdToGameObject.Remove(key);
				}else
				{
					cardObject.GetComponent<CardSelfControl>().CardSelfRenewal(key, CardStatus.UPGRADE_CHOSE_CANCEL);
				}
			}



			int[] normalTeam=ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();
			// Only the first teamNumber entries of the contiguous lineup are marked, so the array
			// must hold at least that many ids.
			for(int i=0;i<teamNumber;i++)
			{
				PlayerPageBag.ChangeCardStatus(normalTeam[i],CardStatus.UPGRADE_TEAM);
			}

			bool inTeam=ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCardId);
			if(inTeam)
			{
				PlayerPageBag.ChangeCardStatus(defaultCardId,CardStatus.UPGRADE_TEAM_SELECTED);
			}else
			{
				PlayerPageBag.ChangeCardStatus(defaultCardId,CardStatus.UPGRADE_SELECTED);
			}

			NotificationCenter.DefaultCenter.PostNotification(this,"DownPanel");

			// Status changes last, so the next call takes the confirm branch.
			GeneralControler.bagStatus=BagStatus.UPGRADE;


		
		}else if(GeneralControler.bagStatus==BagStatus.UPGRADE)
		{

			//确定升级
			transform.GetChild(2).gameObject.SetActive(false);
			// These panel children are swapped before the cost check, so the swap happens even
			// when coins fall short.
			transform.GetChild(0).gameObject.SetActive(true);
			
			int coinCount=ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();

			bool isSatisfyCost=false;
			int cost=0;

			if(GeneralControler.selectCards.Count!=0)
			{
				for(int i=0;i<GeneralControler.selectCards.Count;i++)
				{
					// Total cost is the sum over selected cards of a price from each card's
					// topStar and level; for example, 100 + 250 gives 350.
					cost+=ServiceFactory.SharedFactory.GetGameDataService().GetCostOfFeedCard(GeneralControler.selectCards[i].topStar,GeneralControler.selectCards[i].level);
				}

				
				// With 300 coins against a cost of 350, only the shortage notification is posted.
				// The status stays UPGRADE and the selection is kept.
				if(coinCount>=cost)
				{
					isSatisfyCost=true;		
				}else
				{
					isSatisfyCost=false;
				
					//这里应该有一个铜钱不足的一个提示
						NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_COIN_SHORTAGE);



				}
				
			}else{
				// An empty selection counts as affordable, so confirming with nothing picked just
				// returns the bag to NORMAL with no charge.
				isSatisfyCost=true;

			}
			
			
			
			if(isSatisfyCost)
			{

	
			PlayerPageBag.SetAllCardHolderStatus(CardStatus.NORMAL);
			
			foreach(int key in keyList)
			{
				GameObject cardObject=PlayerPageBag.IdToGameObject[key];
				
				if(cardObject.name.Equals(PlayerPageBag.NOT_USED_KEY))
				{
					PlayerPageBag.IdToGameObject.Remove(key);
				}else
				{
					cardObject.GetComponent<CardSelfControl>().CardSelfRenewal(key, CardStatus.NORMAL);
				}
			}
			int[] normalTeam=ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();


			for(int i=0;i<teamNumber;i++)
			{
				PlayerPageBag.ChangeCardStatus(normalTeam[i],CardStatus.NORMAL_TEAM);
			}

			bool inTeam=ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCardId);
			if(inTeam)
			{
				PlayerPageBag.ChangeCardStatus(defaultCardId,CardStatus.NORMAL_TEAM_SELECTED);
			}else
			{
				PlayerPageBag.ChangeCardStatus(defaultCardId,CardStatus.NORMAL_SELECTED);
			}



			//进行选择判断 否则什么也不做跳转为普通页面
			if(GeneralControler.selectCards.Count!=0)
			{				
				
				//扣钱并且刷新钱币数量
				ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-cost);
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_COIN_COUNT);

				
				
				//升级以后ets
				beforeExp=ServiceFactory.SharedFactory.GetCardService().GetCard(defaultCardId).exp;
				// Exp and level are read before and after FeedCards, so the difference reflects
				// only this feed.
				int beforeLevelTemp=ServiceFactory.SharedFactory.GetCardService().GetCard(defaultCardId).level;
				
				ServiceFactory.SharedFactory.GetCardService().FeedCards(GeneralControler.selectCards,defaultCardId);
				laterExp=ServiceFactory.SharedFactory.GetCardService().GetCard(defaultCardId).exp;
				int laterLevelTemp=ServiceFactory.SharedFactory.GetCardService().GetCard(defaultCardId).level;
				
				updateLevel=laterLevelTemp-beforeLevelTemp;
				beforeLevel=beforeLevelTemp;
				
				
				for(int i=0;i<GeneralControler.selectCards.Count;i++)
				{
					int cardId=GeneralControler.selectCards[i].id;
					// Fed card ids are removed from the object map while selectCards still lists
					// them. The clear must come after this loop.
					PlayerPageBag.IdToGameObject.Remove(cardId);
				}
				
				GeneralControler.selectCards.Clear();


				PlayerPageBag.ChangeCardStatus(defaultCardId,CardStatus.NORMAL);


				Hashtable paramsTable=new Hashtable();
				// A 3.5-second delay goes with the default-card refresh below, against 0.1 seconds
				// after an evolution.
				paramsTable.Add(PlayerPageBag.UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY,3.5f);

				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_ISTUPO);
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG);

	
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_INDEAFUALTCARD,paramsTable);

				// The default card is marked NORMAL above and then given its selected mark again
				// after the bag refresh posts.
				bool inTeamD=ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCardId);
				if(inTeamD)
				{
					PlayerPageBag.ChangeCardStatus(defaultCardId,CardStatus.NORMAL_TEAM_SELECTED);
				}else
				{
					PlayerPageBag.ChangeCardStatus(defaultCardId,CardStatus.NORMAL_SELECTED);
				}
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_ON_UPGRADE_PROCESS_START);
			
			}
			
				NotificationCenter.DefaultCenter.PostNotification(this,"DownPanel");
				// Status returns to NORMAL and the scroll view is reset whenever the cost is met,
				// fed cards or not.
				GeneralControler.bagStatus=BagStatus.NORMAL;
				
				transform.parent.GetChild (0).GetComponent<UIScrollView> ().ResetPosition ();
			}
			

		}else if(GeneralControler.bagStatus==BagStatus.EVOLUTION)
		{
			
		}
	}

	/// <summary>
	/// From NORMAL, the first call enters EVOLUTION. A second call with a card selected plays the
	/// effects and schedules the stage change. A second call with nothing selected only posts a
	/// popup message and stays in EVOLUTION.
	/// </summary>
	public void Evolution()
	{

		// The default card is captured at call time and carried into WaitForEvolution.
		Card selectCard=ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
		
		if(GeneralControler.bagStatus==BagStatus.NORMAL)
		{
			transform.GetChild(3).gameObject.SetActive(true);
			transform.GetChild(1).gameObject.SetActive(false);

			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_REFRESH_START_EFFECT);

			UnityEngine.Debug.Log("normal");
		

				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_EVOLUTION_GAG);
				
				GeneralControler.bagStatus=BagStatus.EVOLUTION;	

		}else if(GeneralControler.bagStatus==BagStatus.EVOLUTION)
		{
			UnityEngine.Debug.Log("evolution");

			
			if(GeneralControler.selectCards.Count!=0)
			{
				
				transform.GetChild(3).gameObject.SetActive(false);
				transform.GetChild(1).gameObject.SetActive(true);
				
				UIAudioController.sharedUIAudio().cardEvalutionAudio.Play();
				
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_DESTROY_START_EFFECT);
				jieJieTeXiao=Instantiate(Resources.Load("particles/JingJieTeXiao_0320")) as GameObject;
				// The particle is parented under the second child of the parent's second child,
				// and its local position and scale are set after parenting.
				jieJieTeXiao.transform.parent=transform.parent.GetChild(1).transform.GetChild(1);
				jieJieTeXiao.transform.localPosition=new Vector3(-6.9f,-33.2f,-800f);
				jieJieTeXiao.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
				// Buttons stay frozen until WaitForEvolution clears this flag 4 seconds later.
				MyButton.isFreeze=true;

				
				// Both coroutines start together: the effect is added at 2.5 s and the stage
				// change happens at 4.0 s.
				StartCoroutine(WaitForAddStartEffect());
				StartCoroutine(WaitForEvolution(selectCard));
			}else{
				
				Hashtable paramsTable=new Hashtable();
				paramsTable.Add(ConmonPop.GENERAL_MESSAGE_KEY,"需要选择一张相同角色作为突破材料");
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_GENERAL_POP,paramsTable);
				
				
			}
			
		}
	}

	/// <summary>
	/// The upgrade path first hides the preview, then runs the confirm branch of
	/// RefreshUpdatepageUpdate.
	/// </summary>
	public void Confirm()
	{
		
		if(GeneralControler.bagStatus==BagStatus.UPGRADE)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_ON_HIDE_UPGRADE_PREVIEW);
			
			RefreshUpdatepageUpdate();
			
		}else if(GeneralControler.bagStatus==BagStatus.EVOLUTION)
		{
			Evolution();
		}
	}
	public void UpgradeCanel()
	{
		Cancel();
	}
	
	/// <summary>
	/// The start effect is destroyed, the preview hidden and children 2 and 3 turned off in every
	/// status. In NORMAL status nothing else changes.
	/// </summary>
	public void Cancel()
	{
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_DESTROY_START_EFFECT);

		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_ON_HIDE_UPGRADE_PREVIEW);

		transform.GetChild(2).gameObject.SetActive(false);
		transform.GetChild(3).gameObject.SetActive(false);


		int[] normalTeam=ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();
		int teamNumber=ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
		int defaultCardId=ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id;
		
		
		//进入页面全部卡重绘
		IList<int> keyList= new List<int>(PlayerPageBag.IdToGameObject.Keys);
		
		
		// Restores the same NORMAL marks as a confirmed upgrade, but drops the selection instead
		// of feeding it.
		if(GeneralControler.bagStatus==BagStatus.UPGRADE)
		{
			transform.GetChild(0).gameObject.SetActive(true);

			PlayerPageBag.SetAllCardHolderStatus(CardStatus.NORMAL);
			foreach(int key in keyList)
			{
				GameObject cardObject=PlayerPageBag.IdToGameObject[key];

				if(cardObject.name.Equals(PlayerPageBag.NOT_USED_KEY))
				{
					PlayerPageBag.IdToGameObject.Remove(key);
				}else
				{
					cardObject.GetComponent<CardSelfControl>().CardSelfRenewal(key, CardStatus.NORMAL);
				}
			}
			for(int i=0;i<teamNumber;i++)
			{
				PlayerPageBag.ChangeCardStatus(normalTeam[i],CardStatus.NORMAL_TEAM);
			}

			bool inTeam=ServiceFactory.SharedFactory.GetLineUpService().isInLineup(defaultCardId);
			if(inTeam)
			{
				PlayerPageBag.ChangeCardStatus(defaultCardId,CardStatus.NORMAL_TEAM_SELECTED);
			}else
			{
				PlayerPageBag.ChangeCardStatus(defaultCardId,CardStatus.NORMAL_SELECTED);
			}



			NotificationCenter.DefaultCenter.PostNotification(this,"DownPanel");
			GeneralControler.bagStatus=BagStatus.NORMAL;
			
			GeneralControler.selectCards.Clear();
			
		}else if(GeneralControler.bagStatus==BagStatus.EVOLUTION)
		{
			// Leaving EVOLUTION turns the same background and card views back as a finished
			// evolution does.
			transform.GetChild(1).gameObject.SetActive(true);
			transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);//变回大背景
			transform.parent.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
			transform.parent.GetChild(1).GetChild(1).gameObject.SetActive(false);//卡
			
			
			GeneralControler.selectCards.Clear();
			GeneralControler.bagStatus=BagStatus.NORMAL;
			
		}
		
	}

	/// <summary>
	/// Relies on selectCards still holding at least one card when the 4-second wait ends. Only
	/// element 0 is used as the material for the stage change.
	/// </summary>
	IEnumerator WaitForEvolution(Card selectCard)
	{
		yield return new WaitForSeconds(4.0f);
		
		MyButton.isFreeze=false;
		
		Destroy(jieJieTeXiao);
		


		ServiceFactory.SharedFactory.GetCardService().GoToNextStage(selectCard.id,GeneralControler.selectCards[0].id);
		
		// The id is read before Clear, because the list is emptied right after.
		int feedCardId=GeneralControler.selectCards[0].id;
		
		PlayerPageBag.IdToGameObject.Remove(feedCardId);
		GeneralControler.selectCards.Clear();
		GeneralControler.bagStatus=BagStatus.NORMAL;

		transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(true);//变回大背景
		transform.parent.GetChild(1).GetChild(0).GetChild(0).gameObject.SetActive(false);
		transform.parent.GetChild(1).GetChild(1).gameObject.SetActive(false);//卡

		// Sets selectCard as the default card again after the stage change, before the refresh
		// posts that follow.
		ServiceFactory.SharedFactory.GetCardService().SetDefaultCard(selectCard.id);

		Hashtable paramsTable=new Hashtable();
		paramsTable.Add(PlayerPageBag.UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY,0.1f);

		
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_ISTUPO);
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG);

		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPDATE_INFORMATION);

		
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_INDEAFUALTCARD,paramsTable);
		
		Debug.LogError("SHIFO TUPO");
	}
	
	IEnumerator WaitForAddStartEffect()
	{
		yield return new WaitForSeconds(2.5f);
		
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.INGAME_REFRESH_ADD_START_EFFECT);

	}
	
	/// <summary>
	/// Waits one frame before posting the bag and information refreshes.
	/// </summary>
	IEnumerator RefreshNormalBag()
	{
		yield return null;
		
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG);
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_UPDATE_INFORMATION);
	}
}
