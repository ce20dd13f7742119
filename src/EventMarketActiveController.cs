/*
 * Builds and refreshes the event-market page: on a show notification it replaces its child with a
 * fresh page prefab, caches the panel, item list and services, then writes the event-coin balance
 * and four item prices into labels found by fixed child indices. InitializeData must run before
 * any refresh, because the refresh methods read the panel and service it caches. A hide
 * notification destroys the page again, and the buy buttons inside the page call back up to
 * RefreshEventCoin.
 */
using UnityEngine;
using LitJson;

public class EventMarketActiveController : MonoBehaviour
{
	private GameObject eventMarketController;		//赛事商店主面板
	
	private GameObject exchangeItemList;			//兑换物品列表
	
	private IEventMarketService eventMarketService;	//赛事商店逻辑接口
	
	private IUserInfoService userInfoService;		//UserInfo接口
	
	private Vector3 initialPosition = new Vector3(-130f, 150f, 0f); //兑换列表初始位置
	private float IntervalY = 220f;			//兑换列表Y坐标间隔
	private float Intervalx = 260f;			//兑换列表X坐标间隔
	
	private float starImgW = 19f;
	// Use this for initialization
	void Start () {
		//注册监听在EventMarket页面出现和消失的消息
		NotificationCenter.DefaultCenter.AddObserver(this,NavigationController.UI_NAVIGATION_SHOW
			+ NavigationStep.EVENT_MARKET.ToString());
		// Both notification names join the navigation show or hide prefix with the EVENT_MARKET
		// step name, so these observers are keyed to this page's step.
		NotificationCenter.DefaultCenter.AddObserver(this,NavigationController.UI_NAVIGATION_HIDE
			+ NavigationStep.EVENT_MARKET.ToString());
	}
	
	//初始化相关数据
	private void InitializeData(){
		//初始化赛事商店主面板
		eventMarketController = transform.GetChild(0).gameObject;
		// The particle is looked up by name under the panel's third child and created only when
		// absent, so initialising again does not add a second copy.
		if(eventMarketController.transform.GetChild(2).FindChild("saishihuizhang")==null)
		{
			GameObject effectSprite=(GameObject)GameObject.Instantiate(Resources.Load("particles/saishihuizhang"));
			effectSprite.name="saishihuizhang";
			effectSprite.transform.parent=eventMarketController.transform.GetChild(2).transform;
			effectSprite.transform.localScale=new Vector3(1,1,1);
			effectSprite.transform.localPosition=new Vector3(0.2502842f,227.48f,-140.0099f);
		}
		//初始化兑换物品列表
		exchangeItemList = eventMarketController.transform.GetChild(0).gameObject;
		
		//初始化赛事商店逻辑脚本
		eventMarketService = ServiceFactory.SharedFactory.GetEventMarketService();
		
		//初始化UserInfo脚本
		userInfoService = ServiceFactory.SharedFactory.GetUserInfoService();
		
	}
	
	//显示EventMarket页面
	public void UiNavigationShowEVENT_MARKET(){
		//析构当前所有子对象
		if (this.transform.childCount > 0) {
			for (int i = 0; i < transform.childCount; i++) {
				Destroy(transform.GetChild(i).gameObject); 
			}
			// Destroy is deferred to the end of the frame, so the old page would still be child 0
			// when InitializeData runs; detaching first makes the new prefab child 0.
			this.transform.DetachChildren();
		}
		//创建新的子对象
		GameObject eventMarketPage = Instantiate(Resources.Load("PagePrefab/EventMarketPageContainer"))as GameObject;
		eventMarketPage.transform.parent = this.transform;
		eventMarketPage.transform.localScale = Vector3.one;
		eventMarketPage.transform.localPosition = Vector3.zero;
		
		//初始化相关属性
		InitializeData();
		//刷新页面信息
		RefreshEventMarket();
		
	}
	
	//隐藏EventMarket页面
	public void UiNavigationHideEVENT_MARKET(){
		// Removes the first child, which is the page container created by
		// UiNavigationShowEVENT_MARKET.
		Destroy(this.transform.GetChild(0).gameObject);
	}
	
	//刷新赛事币数量
	public void RefreshEventCoin(){
		// The balance is read fresh on each call; the #,0 format groups digits, so 12345 shows as
		// 12,345 and 0 shows as 0.
		int eventCoin = userInfoService.GetEventCoinCount();
		//更新赛事币数量
		eventMarketController.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = string.Format("{0:#,0}",eventCoin);
	
	}
	
	//根据卡牌的顶级和显示生成对应星星数量
	private void RefreshStar(Card card , GameObject starObj){
		for(int i = 0 ;i<starObj.transform.childCount;i++){
			Destroy(starObj.transform.GetChild(i).gameObject);
			
		}
		
		int starNum = card.topStar;
		float firstPosition = starNum * starImgW;
		// Centres the row on its parent: with 3 stars and starImgW 19 the row is 57 wide, the
		// first offset is -28.5 + 9.5 = -19, and the stars sit at -19, 0 and 19. A topStar of zero
		// or less creates no stars.
		float interval = -firstPosition/2 + starImgW/2;
		
		if(starNum > 0){
			for(int i = 0 ; i < starNum ; i++){
				GameObject ClonedObj = (GameObject) Instantiate(Resources.Load("UI/Event/eventMarketStar"));
				ClonedObj.name = i.ToString();
				ClonedObj.transform.parent = starObj.transform;
				ClonedObj.transform.localScale = Vector3.one;
				ClonedObj.transform.localPosition = new Vector3(interval + i*starImgW,0,0);
			}
		}
	}
	
	//根据pet的属性设置图鉴稀有度
	private void SetQuality(Pet pet , GameObject targetQuality){
		string quality = null;
		// Maps quality 1 to 4 onto the suffixes C, B, A and S; any other value logs an error and
		// leaves quality null, so the sprite name becomes the bare prefix.
		if(pet.quality == 1){
			quality = "C";
		}else if(pet.quality == 2){
			quality = "B";
		}else if(pet.quality == 3){
			quality = "A";
		}else if(pet.quality == 4){
			quality = "S";
		}else{
			Debug.LogError(pet.quality.ToString() + " Out of range");
		}
		targetQuality.transform.GetComponent<UISprite>().spriteName = "chongwutujian_" + quality;
	}
	
	//刷新商品信息
	public void RefreshEventMarket(){
		//刷新赛事币数量
		RefreshEventCoin();
		
		//获取商品信息单价(自己填充兑换物品信息，for 循环控制列表个数)
		JsonData itemList = EventMarketService.GetExchangeItems();
		// Prices come from the static EventMarketService.GetExchangeItems, not from the cached
		// field. The loop fills exactly four slots, so the data needs at least four entries, each
		// with a "pirce" field that parses as an int, and the list needs at least four children.
		for (int i = 0; i < 4; i++) {
			GameObject obj = exchangeItemList.transform.GetChild(i).gameObject;
			int price = int.Parse(itemList[i]["pirce"].ToString());
			obj.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = price.ToString();
		
		}
	}
}
