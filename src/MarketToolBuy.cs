/*
 * Buys one shop tool when its button is tapped. The parent's name picks the tool and its row in
 * the tool data list, and the row's costType picks coins, diamonds or no charge. The purchase goes
 * ahead only while the owned count is below the row's limitCount.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class MarketToolBuy : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ToolBuy(){
		string touchName=transform.parent.name;
		int index=-1;
		TOOL_TYPE type=TOOL_TYPE.SHIELD;
		// Only the names t000 to t003 are mapped, to list positions 0 to 3 in that order.
		if(touchName=="t000"){
			index=0;
			type=TOOL_TYPE.MYSTERIOUS_BOX;

		}else if(touchName=="t001"){
			index=1;
			type=TOOL_TYPE.DIE_RUSH;
		}else if(touchName=="t002"){
			index=2;
			type=TOOL_TYPE.SCORE_MULTIPLIER_UP;
		}else if(touchName=="t003"){
			index=3;
			type=TOOL_TYPE.LIFE_RELAY;
		}
		
		IList<MarketToolData> marketToolDatas = MarketToolDataProvider.GetAllMarketToolData();
		MarketToolData data=marketToolDatas[index];
		string price_type=data.costType;
		// The price is stored as a string in the tool data and parsed here.
		int price=int.Parse(data.price);
		Vector3 touchP=transform.parent.position;
		int typeCount=ServiceFactory.SharedFactory.GetToolService().GetToolCount(type);
		if(typeCount<data.limitCount){
			if(price_type=="t008"){
				int coinCount=ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();
				if(coinCount>=price){
					// A mysterious box is not added as a tool count. The box bought from the tool
					// service has its desc written into the label under the panel's first child,
					// and that child is shown.
					if(type==TOOL_TYPE.MYSTERIOUS_BOX){
							MyseriousBox data2=ServiceFactory.SharedFactory.GetToolService().BuyMyseriousBox();
							transform.parent.parent.parent.GetChild(0).gameObject.SetActive(true);
							transform.parent.parent.parent.GetChild(0).GetChild(0).GetComponent<UILabel>().text=data2.desc;
					}else{
						ServiceFactory.SharedFactory.GetToolService().AddToolCount(type,1);
					}
					ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(-price);
					ConmonPop.passShowSimpleMessage(this,touchP,"购买成功",false);
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
				}else{
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_COIN_SHORTAGE);
				}
			}

			if(price_type=="t009"){
				int diamondCount=ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();
				if(diamondCount>=price){
					if(type==TOOL_TYPE.MYSTERIOUS_BOX){
					transform.parent.parent.parent.GetChild(0).gameObject.SetActive(true);

					}else{
						ServiceFactory.SharedFactory.GetToolService().AddToolCount(type,1);
					}
					ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(-price);
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
					ConmonPop.passShowSimpleMessage(this,touchP,"购买成功",false);
				}else{
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_DIAMOND_SHORTAGE);
				}
			}

			// For this cost type no balance is checked or deducted; the tool is granted directly.
			if(price_type=="t010"){
				if(type==TOOL_TYPE.MYSTERIOUS_BOX){
					transform.parent.parent.parent.GetChild(0).gameObject.SetActive(true);
				}else{
					ServiceFactory.SharedFactory.GetToolService().AddToolCount(type,1);
				}
				ConmonPop.passShowSimpleMessage(this,touchP,"购买成功",false);
			}
			// The tool count refresh is posted on every under-limit tap, including taps that fail
			// for lack of currency.
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TOOL_COUNT);
		}else{
		ConmonPop.passShowSimpleMessage(this,touchP,"物品数量已达上限",false);
		}
	}

}
