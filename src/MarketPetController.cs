/*
 * Runs the market's pet draw panel, which offers a coin draw and a diamond draw. Each draw is
 * either free, spending a counter from the user info service, or paid, spending a daily allowance
 * read from the time service by key. Awake caches child transforms by index and then calls
 * RefreshTime, which redraws the labels and points each cost button's onClickName at the free or
 * the paid handler. Every handler re-reads the counters. A successful draw spends currency or a
 * free draw, stores the pet's level flag in PET_TYPE, posts a card panel notification and calls
 * RefreshTime again.
 */
using UnityEngine;
using System.Collections;

public class MarketPetController : MonoBehaviour {
	private float coinPetCD;
	private float DiamondPetCD;
	/// <summary>
	/// Static, so one value is shared by all instances. Each successful draw sets it to true when
	/// the drawn pet's level is not 1 and to false when it is 1, just before the card panel
	/// notification is posted.
	/// </summary>
	public static bool PET_TYPE=false;
	private IUserInfoService myUserInfoService;
	private Transform coinFreeButton;
	private Transform diamondFreeButton;
	private Transform coinCostButton;
	private Transform diamondCostButton;
	private Transform coinDes;
	private Transform diamondDes;
	private Transform coinRedPic;
	private Transform coinRedNum;
	private Transform diamondRedPic;
	private Transform diamondRedNum;
	private Transform coinPetCount;
	private Transform diamondPetCount;
	private Transform coinRefresh;
	private Transform diamondRefresh;
	private Vector3 simplePosition=new Vector3(0,155,0);
	void Awake () {
		// Child 2 hosts two particle effects. Each is loaded from Resources and attached only when
		// no child of that name exists, so running Awake again on the same hierarchy does not
		// stack duplicates. The name is set by hand because an instantiated clone's default name
		// would not match this lookup.
		if(transform.GetChild(2).FindChild("chujicwd")==null){
			GameObject obj =(GameObject) Instantiate(Resources.Load("particles/chujicwd"));
			obj.name="chujicwd";
			obj.transform.parent=transform.GetChild(2).transform;
			obj.transform.localScale=Vector3.one;
			obj.transform.localPosition=new Vector3(-104.5f,96.5f,-856.9066f);
		}
		if(transform.GetChild(2).FindChild("Gaojicwd")==null){
			GameObject obj=(GameObject)Instantiate(Resources.Load("particles/Gaojicwd"));
			obj.name="Gaojicwd";
			obj.transform.parent=transform.GetChild(2).transform;
			obj.transform.localScale=Vector3.one;
			obj.transform.localPosition=new Vector3(106.6f,-255f,-856.9067f);
		}
		// Registers this panel for UI_REFRESH_TIME notifications.
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_TIME);
		myUserInfoService = ServiceFactory.SharedFactory.GetUserInfoService();
		// The lookups below depend on a fixed child order. Child 1 holds the four buttons: coin
		// free, coin cost, diamond free and diamond cost. Child 0 holds the price labels, red
		// badges, paid-count labels and refresh labels. Reordering the prefab's children would
		// bind the wrong objects.
		coinFreeButton=transform.GetChild(1).GetChild(0);
		coinCostButton=transform.GetChild(1).GetChild(1);
		diamondFreeButton=transform.GetChild(1).GetChild(2);
		diamondCostButton=transform.GetChild(1).GetChild(3);
		coinDes=transform.GetChild(0).GetChild(2);
		diamondDes=transform.GetChild(0).GetChild(1);
		coinRedPic=transform.GetChild(0).GetChild(4);
		coinRedNum=transform.GetChild(0).GetChild(3);
		diamondRedPic=transform.GetChild(0).GetChild(6);
		diamondRedNum=transform.GetChild(0).GetChild(5);
		coinPetCount=transform.GetChild(0).GetChild(7);
		diamondPetCount=transform.GetChild(0).GetChild(8);
		coinRefresh=transform.GetChild(0).GetChild(9);
		diamondRefresh=transform.GetChild(0).GetChild(10);
		// This call must come last, after the service and every transform field are assigned,
		// because RefreshTime dereferences all of them.
		RefreshTime();
	}
	
	void Update () {
	}

	/// <summary>
	/// Redraws both halves of the panel with the same pattern. With no free coin draws left, the
	/// label shows the coin price text, the badge is hidden and the cost button is set to
	/// CostCoinPetButtonClick. With 2 free draws, the label shows the free text, the badge shows 2
	/// and the button is set to FreeCoinPetButtonClick. The diamond half does the same, and its
	/// test of &lt;1 equals &lt;=0 for an int.
	/// </summary>
	public void RefreshTime(){
		int freeCoinPetCount= myUserInfoService.GetFreeCoinPetCount();
		if(freeCoinPetCount<=0){
			coinDes.GetComponent<UILabel>().text="18888";
			coinRedPic.gameObject.SetActive(false);
			coinRedNum.gameObject.SetActive(false);
			coinCostButton.GetComponent<MyButton>().onClickName="CostCoinPetButtonClick";
		}else{
			coinDes.GetComponent<UILabel>().text="免费";
			coinRedPic.gameObject.SetActive(true);
			coinRedNum.gameObject.SetActive(true);
			coinRedNum.GetComponent<UILabel>().text=freeCoinPetCount+"";
		coinCostButton.GetComponent<MyButton>().onClickName="FreeCoinPetButtonClick";
	
		}
		int freeDiamondPetCount=myUserInfoService.GetFreeDiamondPetCount();
		if(freeDiamondPetCount<1){
			diamondDes.GetComponent<UILabel>().text="688";
			diamondRedPic.gameObject.SetActive(false);
			diamondRedNum.gameObject.SetActive(false);
			diamondCostButton.GetComponent<MyButton>().onClickName="CostDiamondPetButtonClick";
		}else{
			diamondDes.GetComponent<UILabel>().text="免费";
			diamondRedPic.gameObject.SetActive(true);
			diamondRedNum.gameObject.SetActive(true);
			diamondRedNum.GetComponent<UILabel>().text=freeDiamondPetCount+"";
			diamondCostButton.GetComponent<MyButton>().onClickName="FreeDiamondPetButtonClick";
	
		}
		// Reads today's remaining paid draws from the time service by key. A positive count is
		// shown; zero or less hides the count and shows the refresh label instead.
		int costCoinPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_COIN_PET_COUNT_KEY);
		if(costCoinPetCount>0){
			coinPetCount.gameObject.SetActive(true);
			coinRefresh.gameObject.SetActive(false);
			coinPetCount.GetChild(0).GetComponent<UILabel>().text=costCoinPetCount+"";
		}else{
		Debug.Log("金币显示明日刷新");
		coinPetCount.gameObject.SetActive(false);
		coinRefresh.gameObject.SetActive(true);
		// Uses local time. Hour is already an int, so the parse returns it unchanged. At 09:59
		// Hour is 9 and 9>9 is false, so the today text is shown; from 10:00 the tomorrow text is
		// shown.
		if(int.Parse(System.DateTime.Now.Hour.ToString())>9){
			coinRefresh.GetChild(0).GetComponent<UILabel>().text="明日";
		}else{
			coinRefresh.GetChild(0).GetComponent<UILabel>().text="今日";
		}
}
		int costDiamondPetCount=ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_DIAMOND_PET_COUNT_KEY);
		if(costDiamondPetCount>0){
			diamondPetCount.gameObject.SetActive(true);
			diamondRefresh.gameObject.SetActive(false);
			diamondPetCount.GetChild(0).GetComponent<UILabel>().text=costDiamondPetCount+"";
		}
		else{
		Debug.Log ("钻石显示明日刷新");
		diamondPetCount.gameObject.SetActive(false);
		diamondRefresh.gameObject.SetActive(true);
		if(int.Parse(System.DateTime.Now.Hour.ToString())>9){
			diamondRefresh.GetChild(0).GetComponent<UILabel>().text="明日";
		}else{
			diamondRefresh.GetChild(0).GetComponent<UILabel>().text="今日";
		}
}
	}
		

	/// <summary>
	/// Handles a free coin draw. The free counter is decremented before the pet is created. The
	/// card data uses BUTTON_INDEX 4, IS_COIN true and the paid coin price as COST_VALUE, and
	/// LEFT_FREE_COUNT is fixed at 0.
	/// </summary>
	public void FreeCoinPetButtonClick(){
		int freeCoinPetCount= myUserInfoService.GetFreeCoinPetCount();
		int costCoinPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_COIN_PET_COUNT_KEY);			
		Debug.Log("freeCoinPetCount="+freeCoinPetCount);
		if(freeCoinPetCount>0){
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
			myUserInfoService.ReduceFreeCoinPetCount(); 
			Pet newPet = ServiceFactory.SharedFactory.GetPetDataService().BuyPetSet(false);
			Debug.Log("恭喜抽到了"+newPet.id+"号垃圾宠物");
			Hashtable data=new Hashtable();
			data.Add(MarketCardController.CARD_ID+0,newPet.id);	//显示商店上方的三张卡牌，而不是购买那三张（上方卡牌可以购买）
			data.Add(MarketCardController.IS_PLAYER,false);
			data.Add(MarketCardController.IS_COIN,true);
			data.Add(MarketCardController.COST_VALUE,myUserInfoService.GetCostCoinPetPrice());
			data.Add(MarketCardController.BUTTON_INDEX,4);
			data.Add(MarketCardController.IS_FROM_RECRUIT,false);	//不是从神秘蛋购买的，而是从商店购买的
			data.Add(MarketCardController.LEFT_FREE_COUNT,0);
			if(newPet.level!=1){
				PET_TYPE=true;
			}else{
				PET_TYPE=false;
			}
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_BUY_CARD_PANEL_SHOW,data);
			RefreshTime();
		}
		else if(freeCoinPetCount<=0&&costCoinPetCount<=0){
			Debug.LogError ("没次数了大哥");
		}
		else
		{
			// Free draws are gone but paid ones remain. RefreshTime switches the cost button to
			// the paid handler for the next tap.
			Debug.Log("没得次数抽毛线");	
			RefreshTime();
		}
	}

	/// <summary>
	/// Diamond counterpart of the free coin draw: it calls BuyPetSet(true) and sends IS_COIN false,
	/// BUTTON_INDEX 5 and the diamond price as COST_VALUE.
	/// </summary>
	public void FreeDiamondPetButtonClick(){
			int freeDiamondPetCount= myUserInfoService.GetFreeDiamondPetCount();
			int costDiamondPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_DIAMOND_PET_COUNT_KEY);			
				Debug.Log("freeCoinPetCount="+freeDiamondPetCount);
			if(freeDiamondPetCount>0){
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
				myUserInfoService.ReduceFreeDiamondPetCount();
				Pet newPet = ServiceFactory.SharedFactory.GetPetDataService().BuyPetSet(true);
				Debug.Log("恭喜抽到了"+newPet.id+"号极品宠物");
				Hashtable data=new Hashtable();
				data.Add(MarketCardController.CARD_ID+0,newPet.id);	//显示商店上方的三张卡牌，而不是购买那三张（上方卡牌可以购买）
				data.Add(MarketCardController.IS_PLAYER,false);
				data.Add(MarketCardController.IS_COIN,false);
				data.Add(MarketCardController.COST_VALUE,myUserInfoService.GetCostDiamondPetPrice());
				data.Add(MarketCardController.BUTTON_INDEX,5);
				data.Add(MarketCardController.IS_FROM_RECRUIT,false);	//不是从神秘蛋购买的，而是从商店购买的
				data.Add(MarketCardController.LEFT_FREE_COUNT,0);
				if(newPet.level!=1){
					PET_TYPE=true;
				}else{
					PET_TYPE=false;
				}
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_BUY_CARD_PANEL_SHOW,data);
				RefreshTime();
			}
			else if(freeDiamondPetCount<=0&&costDiamondPetCount<=0){
				Debug.LogError ("金币抽卡没次数了大哥");
			}
			else
			{
				Debug.Log("没得次数抽毛线");	
				RefreshTime();

		}
		
	}
	/// <summary>
	/// Handles a paid coin draw in a fixed order. The price is deducted and the coin display
	/// refreshed, then one of today's paid draws is consumed, then the pet is created. If coins
	/// fall short, only UI_COIN_SHORTAGE is posted and nothing is spent. RefreshTime runs in both
	/// cases.
	/// </summary>
	public void CostCoinPetButtonClick(){
		int freeCoinPetCount= myUserInfoService.GetFreeCoinPetCount();
		int costCoinPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_COIN_PET_COUNT_KEY);	
		int coinCount=myUserInfoService.GetCoinCount();
		//付费抽卡直接进去，免费抽卡先进第一个断面再进到第二个断面进行付费

		if(costCoinPetCount>0){
				if(coinCount>=myUserInfoService.GetCostCoinPetPrice()){
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
					ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount (-myUserInfoService.GetCostCoinPetPrice());
					NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_COIN_COUNT);
					ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCountOffSet(UserInfoService.COST_COIN_PET_COUNT_KEY);
					Pet newPet = ServiceFactory.SharedFactory.GetPetDataService().BuyPetSet(false);
					Debug.Log("恭喜抽到了"+newPet.id+"号垃圾宠物");
				Hashtable data=new Hashtable ();
					data.Add(MarketCardController.CARD_ID+0,newPet.id);	//显示商店上方的三张卡牌，而不是购买那三张（上方卡牌可以购买）
					data.Add(MarketCardController.IS_PLAYER,false);
					data.Add(MarketCardController.IS_COIN,true);
					data.Add(MarketCardController.COST_VALUE,myUserInfoService.GetCostCoinPetPrice());
					data.Add(MarketCardController.BUTTON_INDEX,4);	//点击不同的按钮（区分金币抽极品，钻石抽极品，

					// costCoinPetCount was read before the draw was consumed. A count of 1 means
					// this was the day's last paid draw, so IS_FROM_RECRUIT is false; with 3 left
					// before the tap it is true.
					if(costCoinPetCount==1){
						data.Add(MarketCardController.IS_FROM_RECRUIT,false);
					}else{
						data.Add(MarketCardController.IS_FROM_RECRUIT,true);
					}
					if(newPet.level!=1){
						PET_TYPE=true;
					}else{
						PET_TYPE=false;
					}
					data.Add(MarketCardController.LEFT_FREE_COUNT,0);
					NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_BUY_CARD_PANEL_SHOW,data);
				}else{
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
				}
			RefreshTime();
			}
		else if(freeCoinPetCount<=0&&costCoinPetCount<=0){
			// No draws of either kind remain, so a short popup appears at this object's position.
			ConmonPop.passShowSimpleMessage(this,transform.position,"今日抽取次数已用完",false);
		}
		else
		{
			// Paid draws are gone but free ones remain. RefreshTime routes the button back to
			// FreeCoinPetButtonClick, and a general popup is posted.
			Debug.Log("没得次数抽毛线");	
			RefreshTime();
			Hashtable data=new Hashtable();
			data.Add(ConmonPop.GENERAL_MESSAGE_KEY,"今天没有次数了哦，请明天再来~");
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_GENERAL_POP,data);
		}
	}
	/// <summary>
	/// Diamond counterpart of CostCoinPetButtonClick. It checks and deducts diamonds, posts
	/// UI_DIAMOND_SHORTAGE when the balance is short and draws with BuyPetSet(true).
	/// </summary>
	public void CostDiamondPetButtonClick(){
		int freeDiamondPetCount= myUserInfoService.GetFreeDiamondPetCount();
		int costDiamondPetCount = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmountOffSet(UserInfoService.COST_DIAMOND_PET_COUNT_KEY);	
		int diamondCount=myUserInfoService.GetDiamondCount();
			//付费抽卡直接进去，免费抽卡先进第一个断面再进到第二个断面进行付费
			if(costDiamondPetCount>0){
				if(diamondCount>=myUserInfoService.GetCostDiamondPetPrice()){
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
					ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount (-myUserInfoService.GetCostDiamondPetPrice());
					NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
					ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCountOffSet(UserInfoService.COST_DIAMOND_PET_COUNT_KEY);
					Pet newPet = ServiceFactory.SharedFactory.GetPetDataService().BuyPetSet(true);
						Debug.Log("恭喜抽到了"+newPet.id+"号极品宠物");
					Hashtable data=new Hashtable ();
						data.Add(MarketCardController.CARD_ID+0,newPet.id);	//显示商店上方的三张卡牌，而不是购买那三张（上方卡牌可以购买）
						data.Add(MarketCardController.IS_PLAYER,false);
						data.Add(MarketCardController.IS_COIN,false);
						data.Add(MarketCardController.COST_VALUE,myUserInfoService.GetCostDiamondPetPrice());
						data.Add(MarketCardController.BUTTON_INDEX,5);	//点击不同的按钮（区分金币抽极品，钻石抽极品，
						if(costDiamondPetCount==1){
							data.Add(MarketCardController.IS_FROM_RECRUIT,false);
						}else{
							data.Add(MarketCardController.IS_FROM_RECRUIT,true);
						}
						if(newPet.level!=1){
							PET_TYPE=true;
						}else{
							PET_TYPE=false;
						}
						data.Add(MarketCardController.LEFT_FREE_COUNT,0);
						NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_BUY_CARD_PANEL_SHOW,data);
				}else{
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
				}
				RefreshTime();
			}
			else if(freeDiamondPetCount<=0&&costDiamondPetCount<=0){
				ConmonPop.passShowSimpleMessage(this,transform.position,"今日抽取次数已用完",false);
			}
			else
			{
				Debug.Log("没得次数抽毛线");	
				RefreshTime();
				Hashtable data=new Hashtable();
				data.Add(ConmonPop.GENERAL_MESSAGE_KEY,"今天没有次数了哦，请明天再来~");
				NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_GENERAL_POP,data);
			}
	}


}
