/*
 * Drives the card-recruit screen, where four buttons buy single or batch draws with coins or
 * diamonds, and the single buttons spend a free draw first while any remain. Start finds the
 * buttons by child index, caches the prices from the user-info service and fills in the labels.
 * Each click checks the free count or the balance, deducts it, asks the card service for cards and
 * posts UI_BUY_CARD_PANEL_SHOW with a Hashtable keyed by the public constants. RefreshTime
 * repaints the single-draw labels after each change, so Start must run before any click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MarketCardController : MonoBehaviour {
	/// <summary>
	/// Keys of the Hashtable posted with UI_BUY_CARD_PANEL_SHOW. Card ids go under CARD_ID plus the
	/// draw index (CARD_ID0, CARD_ID1 and so on), so receivers must read them with the same
	/// strings.
	/// </summary>
	public static string CARD_ID = "CARD_ID";
	public static string IS_PLAYER = "IS_PLAYER";
	public static string IS_COIN = "IS_COIN";
	public static string COST_VALUE = "COST_VALUE";
	public static string BUTTON_INDEX = "BUTTON_INDEX";
	public static string IS_FROM_RECRUIT = "IS_FROM_RECRUIT";
	public static string LEFT_FREE_COUNT = "LEFT_FREE_COUNT";
	public static string FREE_COIN_CARD_DAILY_SEND_KEY = "FREE_COIN_CARD_DAILY_SEND_KEY";
	private float coinCardCD;
	private float DiamondCardCD;
	/// <summary>
	/// Price of one coin draw, read from GetCostCoinCardPrice in Start; it is shown and charged
	/// once the free coin draws are used up.
	/// </summary>
	private int coinFreeCardCost;
	/// <summary>
	/// Price of the coin batch button, read from GetTenTimesCostCoinCardPrice.
	/// </summary>
	private int coinCostCardCost;
	/// <summary>
	/// Price of one diamond draw, charged when no free diamond draws remain.
	/// </summary>
	private int diamondFreeCardCost;
	/// <summary>
	/// Price of the diamond batch button, read from GetTenTimesCostDiamondCardPrice.
	/// </summary>
	private int diamondCostCardCost;
	private IUserInfoService myUserInfoService;
	
	/// <summary>
	/// Cached in Start from child 1 in the order coin single, coin batch, diamond single, diamond
	/// batch; the BUTTON_INDEX values 0 to 3 posted by the click handlers follow this order.
	/// </summary>
	private Transform coinOnceButton;
	private Transform diamondOnceButton;
	private Transform coinTenTimeButton;
	private Transform diamondTenTimeButton;
	// Use this for initialization
	void Start () {
		// Child 2 holds the two ball effects, and each is created from Resources only when no
		// child of that name exists, so an effect already placed there is not duplicated. The name
		// is set right after creation because Instantiate appends (Clone), and the name lookup
		// would miss the effect otherwise.
		if(transform.GetChild(2).FindChild("chujijueseqiu")==null)
		{
			GameObject goodCallEffect = Instantiate(((GameObject)Resources.Load("particles/chujijueseqiu"))) as GameObject;
			goodCallEffect.name = "chujijueseqiu";
			goodCallEffect.transform.parent = transform.GetChild(2).transform;
			goodCallEffect.transform.localScale = Vector3.one;
			goodCallEffect.transform.localPosition = new Vector3(-137f,114.9499f,-926.2427f);
		}
		
		if(transform.GetChild(2).FindChild("gaojijueseqiu")==null)
		{
			GameObject goodCallEffect = Instantiate(((GameObject)Resources.Load("particles/gaojijueseqiu"))) as GameObject;
			goodCallEffect.name = "gaojijueseqiu";
			goodCallEffect.transform.parent = transform.GetChild(2).transform;
			goodCallEffect.transform.localScale = Vector3.one;
			goodCallEffect.transform.localPosition = new Vector3(132.8863f,114.9497f,-926.2427f);}
			// This line sits after the closing brace of the second if block, so the service and
			// prices load whether or not the effects had to be created.
			myUserInfoService = ServiceFactory.SharedFactory.GetUserInfoService();
		coinFreeCardCost = myUserInfoService.GetCostCoinCardPrice();
		coinCostCardCost = myUserInfoService.GetTenTimesCostCoinCardPrice();
		diamondFreeCardCost = myUserInfoService.GetCostDiamondCardPrice();
		diamondCostCardCost = myUserInfoService.GetTenTimesCostDiamondCardPrice();
		coinOnceButton = transform.GetChild(1).GetChild(0);
		coinTenTimeButton = transform.GetChild(1).GetChild(1);
		diamondOnceButton = transform.GetChild(1).GetChild(2);
		diamondTenTimeButton = transform.GetChild(1).GetChild(3);
		
		//四个抽卡的按钮
		coinTenTimeButton.GetChild(2).GetChild(0).GetComponent<UILabel>().text = coinCostCardCost.ToString();
		diamondTenTimeButton.GetChild(2).GetChild(0).GetComponent<UILabel>().text = diamondCostCardCost.ToString();	
		RefreshTime();
	}
	
	/// <summary>
	/// Repaints both single-draw buttons. With no free draws left (count below 1), child 2, the
	/// counter, is hidden and child 3's label shows the price; otherwise the counter shows the
	/// remaining count and the price label shows the fixed free text. Example: two free coin draws
	/// show a visible 2 and the free text instead of coinFreeCardCost.
	/// </summary>
	public void RefreshTime()
	{
		int temp = myUserInfoService.GetFreeCoinCardCount();
		if(temp < 1)
		{
			coinOnceButton.GetChild(2).gameObject.SetActive(false);
			coinOnceButton.GetChild(3).GetChild(0).GetComponent<UILabel>().text = coinFreeCardCost.ToString();
		}
		else
		{
			coinOnceButton.GetChild(2).gameObject.SetActive(true);
			coinOnceButton.GetChild(2).GetComponent<UILabel>().text = temp.ToString();
			coinOnceButton.GetChild(3).GetChild(0).GetComponent<UILabel>().text = "免费";
		}
		
		temp = myUserInfoService.GetFreeDiamondCardCount();
		if(temp < 1)
		{
			diamondOnceButton.GetChild(2).gameObject.SetActive(false);
			diamondOnceButton.GetChild(3).GetChild(0).GetComponent<UILabel>().text = diamondFreeCardCost.ToString();
		}
		else
		{
			diamondOnceButton.GetChild(2).gameObject.SetActive(true);
			diamondOnceButton.GetChild(2).GetComponent<UILabel>().text = temp.ToString();
			diamondOnceButton.GetChild(3).GetChild(0).GetComponent<UILabel>().text = "免费";
		}
	}
	
	/// <summary>
	/// Coroutine that places a particle effect under child 0 at a fixed local position and destroys
	/// it two seconds later; it runs only when started with StartCoroutine.
	/// </summary>
	IEnumerator OpenTexiao()
	{
		GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/fengshujiacheng_yuanguang"));
		texiao.transform.parent = transform.GetChild(0).transform;
		texiao.transform.localScale = Vector3.one;
		texiao.transform.localPosition = new Vector3(-1.182047f,-34.39327f,-370f);
		yield return new WaitForSeconds(2);
		Destroy(texiao);	
	}
	
	/// <summary>
	/// Uses a free coin draw when the count is above zero; otherwise it charges coinFreeCardCost if
	/// the coin balance covers it, and otherwise it posts UI_COIN_SHORTAGE. Both success paths get
	/// one card from BuyCardSet(false, 1) and post the same table, which differs only in
	/// LEFT_FREE_COUNT.
	/// </summary>
	public void FreeCoinCardButtonClick()
	{
		int temp = myUserInfoService.GetFreeCoinCardCount();
		Debug.Log("freeCoinPetCount=" + temp);
		if(temp > 0)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
			// The free count is decremented before the cards are drawn, and RefreshTime follows,
			// so the button already shows the new count when the result panel opens.
			myUserInfoService.AddFreeCoinCardCount(-1, true);
			IList<Card> tempList = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(false, 1);
			RefreshTime();
			// tempList[0] is read here, so an empty card list throws at this point, after the free
			// draw has already been deducted.
			Debug.Log("恭喜抽到了" + tempList[0].id + "号垃圾角色");
			Hashtable table = new Hashtable();
			for (int i = 0; i < tempList.Count; i++) 
			{
				// Hashtable.Add throws on a duplicate key; the index suffix keeps each card key
				// distinct.
				table.Add(CARD_ID + i, tempList[i].characterId);
			} 
			table.Add(IS_PLAYER, true);
			table.Add(IS_COIN, true);
			table.Add(COST_VALUE, coinFreeCardCost);
			table.Add(BUTTON_INDEX, 0);
			table.Add(IS_FROM_RECRUIT, true);
			// This static flag on MarketPetController is set to false before the panel
			// notification is posted, so anything reading it while handling UI_BUY_CARD_PANEL_SHOW
			// sees false.
			MarketPetController.PET_TYPE = false;
			// Count left after this draw: with 3 free draws before the click, the panel receives
			// 2.
			table.Add(LEFT_FREE_COUNT, temp - 1);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, table);
		}
		else
		{
			int coinCount = myUserInfoService.GetCoinCount();
			// A balance exactly equal to the price is enough. Coins are deducted and the counter
			// refresh is posted before the draw.
			if(coinFreeCardCost <= coinCount)
			{
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
				myUserInfoService.AddCoinCount(-coinFreeCardCost);
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
				IList<Card> tempList = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(false, 1);
				Debug.Log("恭喜抽到了" + tempList[0].id + "号垃圾角色");
				Hashtable table = new Hashtable();
				for (int i = 0; i < tempList.Count; i++) 
				{
					table.Add(CARD_ID + i, tempList[i].characterId);
				} 
				table.Add(IS_PLAYER, true);
				table.Add(IS_COIN, true);
				table.Add(COST_VALUE, coinFreeCardCost);
				table.Add(BUTTON_INDEX, 0);
				table.Add(IS_FROM_RECRUIT, true);
				MarketPetController.PET_TYPE = false;
				// A paid draw happens only when no free draws are left, so 0 is sent.
				table.Add(LEFT_FREE_COUNT, 0);
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, table);
			}
			else
			{
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
				Debug.Log("没钱抽毛线");
			}
			// Runs after both the paid branch and the shortage branch.
			RefreshTime();
		}
	}
	
	/// <summary>
	/// Diamond counterpart of FreeCoinCardButtonClick: a free diamond draw first, otherwise
	/// diamondFreeCardCost checked against the diamond balance, otherwise UI_DIAMOND_SHORTAGE.
	/// Cards come from BuyCardSet(true, 1), and the table carries IS_COIN false and BUTTON_INDEX 2.
	/// </summary>
	public void FreeDiamondCardButtonClick()
	{
		int temp = myUserInfoService.GetFreeDiamondCardCount();
		if(temp > 0)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
			myUserInfoService.AddFreeDiamondCardCount(-1, true);
			IList<Card> tempList = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(true, 1);
			RefreshTime();
			Debug.Log("恭喜抽到了" + tempList[0].id + "号极品角色");
			Hashtable table = new Hashtable();
			for (int i = 0; i < tempList.Count; i++) 
			{
				table.Add(CARD_ID + i, tempList[i].characterId);
			}
			table.Add(IS_PLAYER, true);
			table.Add(IS_COIN, false);
			table.Add(COST_VALUE, diamondFreeCardCost);
			table.Add(BUTTON_INDEX, 2);
			table.Add(IS_FROM_RECRUIT, true);
			MarketPetController.PET_TYPE = false;
			table.Add(LEFT_FREE_COUNT, temp - 1);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, table);
		}
		else
		{
			int diamondCount = myUserInfoService.GetDiamondCount();
			if(diamondFreeCardCost <= diamondCount)
			{
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
				myUserInfoService.AddDiamondCount(-diamondFreeCardCost);
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
				IList<Card> tempList = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(true, 1);
				Debug.Log("恭喜抽到了" + tempList[0].id + "号极品角色");
				Debug.Log("恭喜抽到了" + tempList[0].id + "号极品角色");
				Hashtable table = new Hashtable();
				for (int i = 0; i < tempList.Count; i++) 
				{
					table.Add(CARD_ID + i, tempList[i].characterId);
				}
				table.Add(IS_PLAYER, true);
				table.Add(IS_COIN, false);
				table.Add(COST_VALUE, diamondFreeCardCost);
				table.Add(BUTTON_INDEX, 2);
				table.Add(IS_FROM_RECRUIT, true);
				MarketPetController.PET_TYPE = false;
				table.Add(LEFT_FREE_COUNT, 0);
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, table);
			}
			else
			{
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
				Debug.Log("没钱抽毛线");
			}
			RefreshTime();
		}
	}
	
	/// <summary>
	/// Batch coin draw with no free path. If the coin balance covers coinCostCardCost, the price is
	/// deducted and BuyCardSet(false, 5) supplies the cards, giving keys CARD_ID0 to CARD_ID4 when
	/// five come back; otherwise UI_COIN_SHORTAGE is posted. LEFT_FREE_COUNT is 0, and RefreshTime
	/// runs either way.
	/// </summary>
	public void CostTenTimeCoinCardButtonClick()
	{
		int coinCount = myUserInfoService.GetCoinCount();
		if(coinCostCardCost <= coinCount)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
			myUserInfoService.AddCoinCount(-coinCostCardCost);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
			IList<Card> tempList = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(false, 5);
			Debug.Log("恭喜抽到了" + tempList[0].id + "号极品角色 还有其他几个没打出来");
			Hashtable table = new Hashtable();
			for (int i = 0; i < tempList.Count; i++) 
			{
				table.Add(CARD_ID + i, tempList[i].characterId);
			}  
			table.Add(IS_PLAYER, true);
			table.Add(IS_COIN, true);
			table.Add(COST_VALUE, coinCostCardCost);
			table.Add(BUTTON_INDEX, 1);
			table.Add(IS_FROM_RECRUIT, true);
			MarketPetController.PET_TYPE = false;
			table.Add(LEFT_FREE_COUNT, 0);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, table);
		}
		else
		{
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
			Debug.Log("没钱抽毛线");
		}
		RefreshTime();
	}
	
	/// <summary>
	/// Same flow as the coin batch button but with diamonds: diamondCostCardCost is checked against
	/// the diamond balance, cards come from BuyCardSet(true, 5) with BUTTON_INDEX 3, and
	/// UI_DIAMOND_SHORTAGE is posted when the balance falls short.
	/// </summary>
	public void CostTenTimeDiamondCardButtonClick()
	{
		int diamondCount = myUserInfoService.GetDiamondCount();
		if(diamondCostCardCost <= diamondCount)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
			myUserInfoService.AddDiamondCount(-diamondCostCardCost);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
			IList<Card> tempList = ServiceFactory.SharedFactory.GetCardService().BuyCardSet(true, 5);
			Debug.Log("恭喜抽到了" + tempList[0].id + "号极品角色 还有其他几个没打出来");
			Hashtable table = new Hashtable();
			for (int i = 0; i < tempList.Count; i++) 
			{
				table.Add(CARD_ID + i, tempList[i].characterId);
			}
			table.Add(IS_PLAYER, true);
			table.Add(IS_COIN, false);
			table.Add(COST_VALUE, diamondCostCardCost);
			table.Add(BUTTON_INDEX, 3);
			table.Add(IS_FROM_RECRUIT, true);
			MarketPetController.PET_TYPE = false;
			table.Add(LEFT_FREE_COUNT, 0);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, table);
		}
		else
		{
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
			Debug.Log("没钱抽毛线");
		}
		RefreshTime();
	}
}
