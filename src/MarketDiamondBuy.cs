/*
 * Buys diamonds through the payment SDK. Click marks this button as waiting and requests product
 * TOOL followed by the one-based index taken from the parent's name. The success handler credits
 * the matching MarketDiamondData value, reports the charge to analytics when allowed, shows the
 * success panel and updates the task. Fail and cancel only clear the waiting flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MarketDiamondBuy : MonoBehaviour {
	/// <summary>
	/// Set only by Click on this instance, so when several buttons observe the same SDK
	/// notifications, only the clicked one credits diamonds. It is cleared after success, failure
	/// or cancel.
	/// </summary>
	private bool isPaySuccess;
	// Use this for initialization
	void Start () 
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SDK_PAY_SUCCESS);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SDK_PAY_FAIL);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SDK_PAY_CANCLE);
	}
	
	// Update is called once per frame
	void Update () {
	

	}
	
	void Click()
	{
		isPaySuccess = true;
		int nameNumber = int.Parse(transform.parent.name);//button钮名字
		//支付处理
		int num = ++nameNumber;
		string npcInString = "TOOL" + num.ToString();
		CTCCSDK.SharedCTCCSDK.Pay(npcInString);
	}
	
	public void SDKPaySuccess()
	{
		if(!isPaySuccess)
		{
			return;
		}
		string name1 = transform.parent.name;//button钮名字
		int  nameNumber = int.Parse(name1);
		IList list = MarketDiamondDataProvider.GetMarketDiamondlistDatas();
		MarketDiamondData data = list[nameNumber ] as MarketDiamondData;
		ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(data.value);
		// The transaction id is the user id, an underscore and a random integer from 0 to 999999,
		// since the int overload of Range excludes its maximum.
		string transactionId = ServiceFactory .SharedFactory .GetUserService ().GetUserId().ToString () + "_" + UnityEngine.Random.Range(0, 1000000);
		if(ServiceFactory.SharedFactory.GetIsCanTalkingData ())
		{
			TDGAVirtualCurrency.OnChargeRequest(transactionId, "diamond*" + data.value, data.value, "CNY", data.price, "TEST");
			TDGAVirtualCurrency.OnChargeSuccess(transactionId);
		}
		NotificationCenter.DefaultCenter.PostNotification( this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
		Hashtable table = new Hashtable();
		table.Add(PayorController.BUY_INFOMATION_INDEX_KEY, nameNumber+1);;
		table.Add(PayorController.BUY_INFOMATION_TYPE_KEY, "d011");
		table.Add(PayorController.BUY_INFOMATION_COUNT_KEY, data.value);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_PAY_SUCCESS_PANEL, table);
		//更新钻石购买任务状态
		ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged("k011", data.value);
		Debug.Log("nameNumber" + nameNumber);
		// Clearing the flag keeps a repeated success notification from crediting the diamonds
		// twice.
		isPaySuccess = false;
	}
	
	public void SDKPayFail()
	{
		isPaySuccess = false;
	}
	
	public void SDKPayCancle()
	{
		isPaySuccess = false;
	}
}
