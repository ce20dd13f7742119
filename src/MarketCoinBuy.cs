/*
 * Exchanges diamonds for coins in the market. The parent object's name is the index of a
 * MarketCoinData entry, whose price in diamonds is deducted and whose value in coins is added,
 * followed by a success panel and a task update. The counter refresh notifications go out after
 * every click, whether or not the purchase went through.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MarketCoinBuy : MonoBehaviour {
	
	private  NotificationCenter refreshCenter;
	
	// Use this for initialization
	void Start () 
	{
		// Cached in Start, so NotificationRefresh relies on Start having run before the first
		// Click.
		refreshCenter = NotificationCenter .DefaultCenter;
	}
	
	// Update is called once per frame
	void Update () {
	

	}
	
	void Click()
	{
		string name1 = transform.parent.name;//button钮名字
		// The parent name must parse as an integer or int.Parse throws. A parent named 0 selects
		// list[0] and is reported as index 1 in the success table.
		int  nameNumber = int.Parse(name1);
		IList list = MarketCoinDataProvider.GetMarketCoinlistDatas();
		MarketCoinData data = list[nameNumber ] as MarketCoinData;
		int   diamondCount = ServiceFactory.SharedFactory.GetUserInfoService ().GetDiamondCount();
		// A diamond balance exactly equal to the price is enough.
		if(diamondCount >= data.price)
		{
			ServiceFactory.SharedFactory.GetUserInfoService ().AddDiamondCount(- (data.price));
			ServiceFactory.SharedFactory.GetUserInfoService ().AddCoinCount (data.value);
			Hashtable table = new Hashtable();
			table.Add(PayorController.BUY_INFOMATION_INDEX_KEY, nameNumber+1);
			table.Add(PayorController.BUY_INFOMATION_TYPE_KEY, "d010");
			table.Add(PayorController.BUY_INFOMATION_COUNT_KEY, data.value);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_PAY_SUCCESS_PANEL, table);
			//更新汪币购买任务状态
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_COLLECT_COIN, data.value);
			
			Debug.Log ("用钻石来购买");
		}
		else{
			Debug.Log ("钻石不够");
			NotificationCenter.DefaultCenter.PostNotification(this , NotificationConstant.UI_DIAMOND_SHORTAGE);
		}
		NotificationRefresh();
		
	}
	
	void NotificationRefresh()
	{
		refreshCenter.PostNotification( this, NotificationConstant.UI_REFRESH_COIN_COUNT,null);
		refreshCenter.PostNotification( this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT,null);
		refreshCenter.PostNotification( this, NotificationConstant.UI_REFRESH_STAMINA_COUNT,null);//重新检测体力

	}
}
