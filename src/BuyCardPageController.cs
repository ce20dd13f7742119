/*
 * Shows the card or pet draw result panel when the show notification arrives. BuyCardPanelShow
 * rebuilds the panel from a prefab, reads card ids and flags from the notification's data, and
 * builds one HOTween sequence that scales each card in. Timed coroutines then remove the draw
 * particle, unfreeze MyButton and reveal the price, continue and confirm buttons. The panel fields
 * are set during BuyCardPanelShow and read later by those coroutines, so they must be called in
 * that order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

/// <summary>
/// Builds the draw result panel as a child of this object and drives its reveal timing.
/// </summary>
public class BuyCardPageController : MonoBehaviour {
	// 卡牌的位置
	private Vector3[] cardPosition;
	// 星星动画的位置
	private Vector3 texiaoPosition;
	
	private GameObject buyCardPageController;
	private Tweener buyCardPageTitleTweener;
	private Tweener buyCardPageTitleScaleTweener;
	
	private GameObject buyCardPageTitle;
	
	private GameObject pirceObj;
	private GameObject continueObj;
	private GameObject ensureObj;
	
	// Use this for initialization
	void Start () {
		// Registers for the show, hide and transform notifications in Start, so no notification is
		// handled before this object starts.
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_BUY_CARD_PANEL_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_BUY_CARD_PANEL_HIDE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_TRANSFORM);
		
		// 初始化动画的位置
		cardPosition = new Vector3[] {
			new Vector3(-80, 132.5f, 0),
			new Vector3(80, 132.5f, 0),
			new Vector3(-166, -43, 0),
			new Vector3(0, -43, 0),
			new Vector3(166, -43, 0),
			new Vector3(0, -10, 0),
			new Vector3(10, -20, 0)
			
		};
		
		// Indices 0–4 of cardPosition are slots for a multi-card draw; index 5 is for a single
		// player card and 6 for a single pet card.
		texiaoPosition = new Vector3(0, -60, 0);
		
	}
	
	// 初始化数据
	void InitializeData() {
		// Child 0 is the freshly created container, because BuyCardPanelShow detaches old children
		// before calling this.
		buyCardPageController = transform.GetChild(0).gameObject;
		// A new container normally lacks the title, so it is created at y=100 and scale 1.3. Over
		// 0.4s it slides to y≈-124 and shrinks to scale 1.
		if(buyCardPageController.transform.FindChild("buyCardPageTitle") == null) {
			buyCardPageTitle = Instantiate(Resources.Load("particles/buyCardPageTitle")) as GameObject;
			buyCardPageTitle.name = "buyCardPageTitle";
			buyCardPageTitle.transform.parent = buyCardPageController.transform.transform;
			buyCardPageTitle.transform.localScale = new Vector3(1.3f, 1.3f, 1);
			buyCardPageTitle.transform.localPosition = new Vector3(2.710552f, 100, -140.0099f);
			buyCardPageTitleTweener = HOTween.To(buyCardPageTitle.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(2.710552f, -124.2541f, -140.0099f)).Ease(EaseType.Linear));
			buyCardPageTitleScaleTweener = HOTween.To(buyCardPageTitle.transform, 0.4f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.Linear));
		} else {
			// When the title already exists, this reuses the buyCardPageTitle field from an
			// earlier call, so it relies on that field still being set.
			buyCardPageTitleTweener = HOTween.To(buyCardPageTitle.transform, 0.4f, new TweenParms().Prop("localPosition", new Vector3(2.710552f, -124.2541f, -140.0099f)).Ease(EaseType.Linear));
			buyCardPageTitleScaleTweener = HOTween.To(buyCardPageTitle.transform, 0.4f, new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).Ease(EaseType.Linear));
		}
		if(buyCardPageController.transform.FindChild("buyCardPageTitleLiuGuang") == null) {
			GameObject buylight = Instantiate(Resources.Load("particles/buyCardPageTitleLiuGuang")) as GameObject;
			buylight.name = "buyCardPageTitleLiuGuang";
			buylight.transform.parent = buyCardPageController.transform.transform;
			buylight.transform.localScale = Vector3.one; 
			buylight.transform.localPosition = new Vector3(2.710552f, 317.4042f, -186.115f);
		}
		
		if(buyCardPageController.transform.FindChild("chouka_bgguang") == null) {
			GameObject chouka = Instantiate(Resources.Load("particles/chouka_bgguang")) as GameObject;
			chouka.name = "chouka_bgguang";
			chouka.transform.parent = buyCardPageController.transform.transform;
			chouka.transform.localScale = Vector3.one; 
			chouka.transform.localPosition = Vector3.zero;
		}
	}
	
	// 显示购买界面
	public void BuyCardPanelShow(Notification notif) {
		// Destroy only takes effect at the end of the frame. DetachChildren removes the old
		// container now, so GetChild(0) in InitializeData finds the new one.
		if(transform.childCount > 0) {
			for(int i = 0; i < transform.childCount; i++) {
				Destroy(transform.GetChild(i).gameObject);
			}
			transform.DetachChildren();
		}
		GameObject containerObj = Instantiate(Resources.Load("PagePrefab/BuyCardPageContainer")) as GameObject;
		containerObj.transform.parent = transform;
		containerObj.transform.localScale = Vector3.one;
		containerObj.transform.localPosition = Vector3.zero;
		
		InitializeData();
		
		// Marks the label at child 5, then child 2, as dirty so the UI redraws it.
		buyCardPageController.transform.GetChild(5).transform.GetChild(2).GetComponent<UILabel>().SetDirty();
		
		// 先检查面板是否清空
		Transform parentTransform = buyCardPageController.transform.GetChild(0);
		if(parentTransform.childCount > 0) {
			for(int i = 0; i < parentTransform.childCount; i++) {
				Destroy(parentTransform.GetChild(i).gameObject);
			}
			parentTransform.DetachChildren();
		}
		
		// 获取显示的数据
		int[] cardIDList = new int[notif.data.Count - 6];
		if(notif.data.Count - 6 == 1) {
			cardIDList[0] = int.Parse(notif.data[MarketCardController.CARD_ID + 0].ToString());
		} else {
			for(int i = 0; i < notif.data.Count - 6; i++) {
				cardIDList[i] = int.Parse(notif.data[MarketCardController.CARD_ID + i].ToString());
			}
		}
		
		// 创建HOTween序列
		Sequence cardShowSequence = new Sequence(new SequenceParms());
		GameObject[] cardObjs = new GameObject[notif.data.Count - 6];
		// Freezes MyButton input until delay() clears it 2 seconds later.
		MyButton.isFreeze = true;
		
		
		
		pirceObj = buyCardPageController.transform.GetChild(1).gameObject;
		continueObj = buyCardPageController.transform.GetChild(2).gameObject;
		ensureObj = buyCardPageController.transform.GetChild(3).gameObject;
		
		pirceObj.SetActive(false);
		continueObj.SetActive(false);
		ensureObj.SetActive(false);
		
		
		GameObject chouKaParticl;
		// A single draw gets the chouKa particle at texiaoPosition, while a multi-card draw gets
		// choukafive at the origin. delay() removes whichever exists, finding it by name.
		if (cardIDList.Length <= 1) {
		chouKaParticl = Instantiate(Resources.Load("particles/chouKa")) as GameObject;
		chouKaParticl.name = "chouKa";
		chouKaParticl.transform.parent = buyCardPageController.transform;
		chouKaParticl.transform.localScale = Vector3.one;
		chouKaParticl.transform.localPosition = texiaoPosition;
		}
		else
		{
		chouKaParticl = Instantiate(Resources.Load("particles/choukafive")) as GameObject;
		
		chouKaParticl.name = "choukafive";
		chouKaParticl.transform.parent = buyCardPageController.transform;
		chouKaParticl.transform.localScale = Vector3.one;
		chouKaParticl.transform.localPosition = Vector3.zero;
		
		}
		

		
		bool isFromRecruit = (bool)notif.data[MarketCardController.IS_FROM_RECRUIT];
		int leftCount = int.Parse(notif.data[MarketCardController.LEFT_FREE_COUNT].ToString());
		
		
		
		for(int i = 0; i < cardIDList.Length; i++) {
			// 卡牌对象
			bool isPlayer = (bool)notif.data[MarketCardController.IS_PLAYER];
			if(isPlayer) {
				cardObjs[i] = Instantiate(Resources.Load("UI/Player/PlayerCardBook")) as GameObject;
				cardObjs[i].GetComponent<CardBookSelfControl>().RefreshBookData(cardIDList[i],true);
				cardObjs[i].transform.GetComponent<CardBookSelfControl>().isCanClick = false;
			} else {
				cardObjs[i] = Instantiate(Resources.Load("UI/Pet/PetCardBook")) as GameObject;
				cardObjs[i].GetComponent<PetBookSelfControl>().RefreshBookData(cardIDList[i]);
				cardObjs[i].transform.GetComponent<PetBookSelfControl>().isCanClick = false;
			}
			cardObjs[i].transform.parent = buyCardPageController.transform.GetChild(0);
			// Cards start at scale zero, so the relative scale tweens below set their final size:
			// 1.3 for pets and 1 for player cards.
			cardObjs[i].transform.localScale = Vector3.zero;
			cardObjs[i].transform.localPosition = cardPosition[i];
			// A single card ignores slot 0 and uses slot 5 or 6, depending on whether it is a
			// player card or a pet.
			if(cardIDList.Length == 1) {
				if(isPlayer) {
					cardObjs[i].transform.localPosition = cardPosition[5];
				} else {
					cardObjs[i].transform.localPosition = cardPosition[6];
				}
			}
			// 序列化动画
			if(i == 0) {
				// This tween sets name to its own value, so its only effect is to hold the
				// sequence for 0.35s before the first card appears.
				cardShowSequence.Append(HOTween.To(cardObjs[i], 0.35f, new TweenParms()
				                                   .Prop("name", cardObjs[i].name)));
			}
			
			if(isPlayer == false) {
				// 宠物从小往大出现
				cardShowSequence.Append(HOTween.To(cardObjs[i].transform, 0.3f, new TweenParms()
				                                   .Prop("localScale", 
				                                  	new Vector3(1.3f, 1.3f, 1.3f), true)
				                                   .Ease(EaseType.EaseInCubic)));
				// The pet branch starts one button coroutine per card, each waiting 1.8s.
				StartCoroutine(ShowOkAndContinuButton(1.8f, isFromRecruit));
			} else {
				cardShowSequence.Append(HOTween.To(cardObjs[i].transform, 0.3f, new TweenParms()
				                                   .Prop("localScale", 
				                                  	new Vector3(1f, 1f, 1f), true)
				                                   .Ease(EaseType.EaseInCubic)));
				// For player cards, the buttons are scheduled once, after the last card. Five
				// cards take 0.35 + 5×0.3 = 1.85s, so the buttons wait 2s; a single card finishes
				// at 0.65s, and its buttons wait 1.8s.
				if(i == cardIDList.Length - 1) {
					if(cardIDList.Length > 1) {
						StartCoroutine(ShowOkAndContinuButton(2f, isFromRecruit));
					} else if(cardIDList.Length == 1) {
						StartCoroutine(ShowOkAndContinuButton(1.8f, isFromRecruit));
					}
				}
			}
		}
		
		ensureObj.transform.GetComponent<MyButton>().target = this.gameObject;
		
		// A draw that came from recruiting shows a price and a repeat button. Any other draw shows
		// only the confirm button, at a different position.
		if(isFromRecruit) {
			// 按钮的位置
			ensureObj.transform.localPosition = new Vector3(132.4799f, -296.852f, -20);
			
			// Hides all six repeat buttons, then shows only the one at BUTTON_INDEX.
			for(int i = 0; i < 6; i++) {
				buyCardPageController.transform.GetChild(2).GetChild(i).gameObject.SetActive(false);
			}
			int buttonIndex = int.Parse(notif.data[MarketCardController.BUTTON_INDEX].ToString());
			buyCardPageController.transform.GetChild(2).GetChild(buttonIndex).gameObject.SetActive(true);
			// Button indices 0–3 send their clicks to the card market object, and higher indices
			// send them to the pet market object.
			if(buttonIndex <= 3) {
				buyCardPageController.transform.GetChild(2).GetChild(buttonIndex).GetComponent<MyButton>().target = 
					GameObject.Find("4-CardMarket");
			} else {
				buyCardPageController.transform.GetChild(2).GetChild(buttonIndex).GetComponent<MyButton>().target = 
					GameObject.Find("5-PetMarket");
			} 
			// While free draws remain, the price label shows fixed text, and the repeat button's
			// badge shows the remaining count.
			if(leftCount > 0) {
				pirceObj.transform.GetChild(0).GetComponent<UILabel>().text = "免费";
				buyCardPageController.transform.GetChild(2).GetChild(buttonIndex).GetChild(1).gameObject.SetActive(true);
				buyCardPageController.transform.GetChild(2).GetChild(buttonIndex).GetChild(1).GetChild(0).GetComponent<UILabel>().text = leftCount.ToString();
			} else {
				pirceObj.transform.GetChild(0).GetComponent<UILabel>().text = 
					notif.data[MarketCardController.COST_VALUE].ToString();
			}
			
			// IS_COIN picks the currency icon shown beside the price.
			if(!((bool)notif.data[MarketCardController.IS_COIN])) {
				buyCardPageController.transform.GetChild(1).GetChild(1).GetComponent<UISprite>().spriteName = "baoshi";
			} else {
				buyCardPageController.transform.GetChild(1).GetChild(1).GetComponent<UISprite>().spriteName = "jinbi";
			}
		} else {
			
			
			pirceObj.SetActive(false);
			continueObj.SetActive(false);
			ensureObj.transform.localPosition = new Vector3(37.27428f, -296.852f, -1);
		}
		// 播放音效
		if(cardIDList.Length <= 1) {
			UIAudioController.sharedUIAudio().buyCardOrPetOnceAudio.Play();
		} else {
			UIAudioController.sharedUIAudio().buyCardFiveTimesAudio.Play();
		}
		cardShowSequence.Play();
		
		// Cleanup runs on its own 2s timer, independent of the card sequence.
		StartCoroutine(delay());
	}
	
	/// <summary>
	/// After 2 seconds, destroys whichever draw particle exists and re-enables MyButton input.
	/// </summary>
	IEnumerator delay(){
		yield return new WaitForSeconds(2f);
		
		if(buyCardPageController.transform.FindChild("chouKa") != null){
		Destroy(buyCardPageController.transform.FindChild("chouKa").gameObject);
		
		}
		
		if(buyCardPageController.transform.FindChild("choukafive") != null){
		
			Destroy(buyCardPageController.transform.FindChild("choukafive").gameObject);
		}
		MyButton.isFreeze = false;
	}
	// 隐藏购买界面
	public void BuyCardPanelHide() {
		// Posts INGAME_TRANSFORM before destroying the container. This object also observes that
		// notification.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TRANSFORM);
		Destroy(transform.GetChild(0).gameObject);
	}
	
	// 重置transform
	void ResetTransform() {
		if(buyCardPageTitle != null) {
			buyCardPageTitle.transform.localPosition = new Vector3(2.710552f, 100, -140.0099f);
			buyCardPageTitle.transform.localScale = new Vector3(1.3f, 1.3f, 1);
		}
	}
	
	// 整个动画播放完后显示继续按钮
	IEnumerator ShowOkAndContinuButton(float time, bool isFromRecruit) {
		yield return new WaitForSeconds(time);
		
		// The pop-up depends only on the static MarketPetController.PET_TYPE flag, not on this
		// panel's data.
		if(MarketPetController.PET_TYPE) {
			Hashtable data = new Hashtable();
			data.Add(ConmonPop.GENERAL_MESSAGE_KEY, "您已拥有此角色\n角色等级提升1级");
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, data);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		// Uses continueObj and pirceObj as set by BuyCardPanelShow, so a later panel rebuild
		// changes which objects these calls affect.
		if(isFromRecruit) {
			continueObj.SetActive(true);
			pirceObj.SetActive(true);
			
		} else {
			pirceObj.SetActive(false);
			
			continueObj.SetActive(false);
		}
		ensureObj.SetActive(true); 
	}
}
