/*
 * Handles a purchase from an event-market slot. The slot index comes from the parent object's name
 * and the price comes from this button's label. Slots 0 and 1 only show a message. Slots 2 and 3
 * require badge level 3 or higher, cost event coins through the user-info service, and each map to
 * one pet id. That pet is either granted through a purchase-panel notification or, if already
 * owned, raised one level. A failed level-up refunds the coins taken before it.
 */
using UnityEngine;
using System.Collections;

public class EventMarketBuy : MonoBehaviour
{

	/// <summary>
	/// This field is set in Start, so a purchase has to come after Start has run.
	/// </summary>
	private IUserInfoService userInfoService;	//UserInfo接口
	// Use this for initialization
	void Start ()
	{
		//初始化userInfo
		userInfoService = ServiceFactory.SharedFactory.GetUserInfoService();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	//实际的商店购买操作
	private void ActualEventMarketBuy(){
		// The text is the price that EventMarketActiveController.RefreshEventMarket writes with
		// int.ToString, which is why int.Parse can read it back.
		string priceStr = transform.GetChild(0).GetComponent<UILabel>().text; //单子sp
		int price = int.Parse(priceStr);
		// The slot's name must be its numeric index. That index decides both which item is bought
		// and where the popup appears.
		int targetCoin = int.Parse(transform.parent.name);
		int posX=targetCoin % 2;
		int posY=targetCoin / 2;
		
		Vector3 positionLocal;
		
		
		// Slots 0 and 1 return before any coin or badge check, each with its own fixed popup
		// position.
		if(targetCoin==0)
		{			
			positionLocal=new Vector3(-133,170,0);			
			ConmonPop.passShowSimpleMessage(this,positionLocal,"敬请期待",true);
			return;
		}
		else if(targetCoin==1)
		{	
			positionLocal=new Vector3(133,170,0);			
			ConmonPop.passShowSimpleMessage(this,positionLocal,"敬请期待",true);
			return;
		}	
		int eventCoin = userInfoService.GetEventCoinCount(); //获取userinfo中sp数值

		// Slots form two columns: index 3 gives posX 1 and posY 1, so the popup sits at (-133 +
		// 266, 170 - 260) = (133, -90).
		positionLocal=new Vector3(-133+posX*266,170-posY*260,0);
		// Below badge level 3, slots 2 and 3 are refused before any coin is spent.
		if(ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel()<3)
		{
			if(targetCoin==2||targetCoin==3)
			{
				ConmonPop.passShowSimpleMessage(this,positionLocal,"请先解锁宠物功能",true);
				return;
			}
		}
		
		if(eventCoin >= price){
			Hashtable toPopHash=new Hashtable();
			toPopHash.Add(MarketCardController.IS_COIN, true);
			toPopHash.Add(MarketCardController.COST_VALUE, price);
			toPopHash.Add(MarketCardController.BUTTON_INDEX, 0);
			
			// Coins are taken before the pet outcome is known; the full-level branches add the
			// same price back before returning.
			userInfoService.AddEventCoinCount(-price);
			//根据购买的是宠物还是卡牌生成相应的弹框
			if(targetCoin==0)
			{
				
			}
			else if(targetCoin==1)
			{		
			}
			else if(targetCoin==2)
			{
				//这个方法里存储了查找已有宠物的星数和等级，通过BuyTargetPet()加等级加星级
				
				int petId=3;
				Pet tempPet=ServiceFactory.SharedFactory.GetPetDataService().GetPet(petId);
				// An owned pet is upgraded in place and gets only a text popup. An unowned pet is
				// bought, and the card purchase panel is posted with this hash.
				if(tempPet.owned==true)
				{
					if(ServiceFactory.SharedFactory.GetPetDataService().CanGoToNextLevel(petId)==false)
					{
						userInfoService.AddEventCoinCount(price);
						ConmonPop.passShowSimpleMessage(this,positionLocal,"您的宠物已满级",true);
						return ;
					}

					ServiceFactory.SharedFactory.GetPetDataService().BuyTargetPet(petId);				
					ConmonPop.passShowSimpleMessage(this,positionLocal,"你的"+tempPet.name+"已提升一级！",true);
				}
				else
				{
					ServiceFactory.SharedFactory.GetPetDataService().BuyTargetPet(petId);
					toPopHash.Add(MarketCardController.CARD_ID+0, petId);
					toPopHash.Add(MarketCardController.IS_PLAYER, false);
					toPopHash.Add(MarketCardController.IS_FROM_RECRUIT, false);
					toPopHash.Add(MarketCardController.LEFT_FREE_COUNT, 0);
					MarketPetController.PET_TYPE = false;
					NotificationCenter.DefaultCenter.PostNotification(
					this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, toPopHash);
				}
				
			}
			else if(targetCoin==3)
			{
				// Slot 3 follows the same flow as slot 2, using pet id 9.
				int petId=9;
				Pet tempPet=ServiceFactory.SharedFactory.GetPetDataService().GetPet(petId);
				if(tempPet.owned==true)
				{
					if(ServiceFactory.SharedFactory.GetPetDataService().CanGoToNextLevel(petId)==false)
					{
						userInfoService.AddEventCoinCount(price);
						ConmonPop.passShowSimpleMessage(this,positionLocal,"您的宠物已满级",true);
						return ;
					}

					ServiceFactory.SharedFactory.GetPetDataService().BuyTargetPet(petId);				
					ConmonPop.passShowSimpleMessage(this,positionLocal,"你的"+tempPet.name+"已提升一级！",true);
				}
				else
				{
					ServiceFactory.SharedFactory.GetPetDataService().BuyTargetPet(petId);
					toPopHash.Add(MarketCardController.CARD_ID+0, petId);
					toPopHash.Add(MarketCardController.IS_PLAYER, false);
					toPopHash.Add(MarketCardController.IS_FROM_RECRUIT, false);
					toPopHash.Add(MarketCardController.LEFT_FREE_COUNT, 0);
					MarketPetController.PET_TYPE = false;
					NotificationCenter.DefaultCenter.PostNotification(
					this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW, toPopHash);
				}
				
			}
			



		}else{
			//提示赛事币不足
			ConmonPop.passShowSimpleMessage(this,positionLocal, "赛事货币不足", true);
			// Four levels up is the object carrying EventMarketActiveController, which matches the
			// layout that controller builds: page container, item list, slot, then this button.
			// The balance label is refreshed so it shows the value just checked.
			transform.parent.parent.parent.parent.GetComponent<EventMarketActiveController>().RefreshEventCoin();
		}
	}
}
