/*
 * Buys a stamina pack with diamonds when its button is clicked. The pack is chosen by the parent
 * object's name and bought only if the diamond balance covers its price. Every click then ends by
 * posting stamina and diamond refresh notifications.
 */
using UnityEngine;
using System.Collections;

public class MarketStaminaBuy : MonoBehaviour {
	private NotificationCenter refreshCenter;
	// Use this for initialization
	void Start () {
		refreshCenter=NotificationCenter.DefaultCenter;
	}
	
	// Update is called once per frame
	void Update () {
			
	}

	/// <summary>
	/// The parent's name must parse as an int, and it is used as a zero-based index into the
	/// stamina list. A parent named "0" buys the first pack and reports index 1 to the pay success
	/// panel. A non-numeric name makes int.Parse throw.
	/// </summary>
	void Click(){
		string staminaName=transform.parent.name;
		int staminaIndex=int.Parse(staminaName);
		IList staminalistDatas=MarketStaminaDataProvider.GetMarketStaminalistDatas();
		MarketStaminaData data=staminalistDatas[staminaIndex] as MarketStaminaData;
		int diamondCount=ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();
		if(diamondCount>=data.price){
			ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-data.price);
			ServiceFactory.SharedFactory.GetUserInfoService().AddStrengthCount(data.value,true);
			
			Hashtable dataTable=new Hashtable();
			
			dataTable.Add(PayorController.BUY_INFOMATION_INDEX_KEY,staminaIndex+1);
			dataTable.Add(PayorController.BUY_INFOMATION_TYPE_KEY,"d012");
			dataTable.Add(PayorController.BUY_INFOMATION_COUNT_KEY,data.value);
			
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_PAY_SUCCESS_PANEL, dataTable);
			Debug.Log("用钻石来购买");
		}else{
			Debug.Log("钻石不够");
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
			
		}
		
		NotificationRefresh();
	}
	
	void NotificationRefresh(){
		refreshCenter.PostNotification(this, NotificationConstant.UI_REFRESH_STAMINA_COUNT);
		refreshCenter.PostNotification(this,NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
		refreshCenter.PostNotification(this, NotificationConstant.UI_REFRESH_STAMINA_COUNT,null);
	}
}
