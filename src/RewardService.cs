/*
 * Turns reward codes into display names, icons, display objects and granted goods. The first
 * character picks the category: "t" for items and currencies, "c" for player cards, "b" for bubble
 * tails and "p" for pets. The rest of the code is either parsed as a numeric id or matched as a
 * whole code. GetRewardSprite covers only "t" codes, GetRewardGameObject builds objects for "c",
 * "b" and "p" from UI prefabs, and CollectReward grants every category through services taken from
 * ServiceFactory. The service itself is a lazily created singleton component on a GameObject that
 * survives scene loads.
 */
using UnityEngine;

public class RewardService : MonoBehaviour, IRewardService {
	/// <summary>
	/// Backing field for the lazily created singleton.
	/// </summary>
	private static RewardService _sharedInstance;

	public static IRewardService SharedRewardService
	{
		get
		{
			// UnityEngine.Object's bool conversion also counts a destroyed component as missing,
			// so a destroyed instance is created again.
			if (!_sharedInstance)
			{
				GameObject gameObject = new GameObject("Default RewardService");
				// Keeps the host object alive across scene loads, so the singleton is not rebuilt
				// in each scene.
				DontDestroyOnLoad(gameObject);
				_sharedInstance = gameObject.AddComponent<RewardService>();
			}
			return _sharedInstance;
		}
	}

	/// <summary>
	/// 根据前四位类型代码，获取奖励名称与图标
	/// </summary>
	public static string[] GetRewardSprite(string rewardType, bool isTask = false)
	{
		// Slot 0 holds the display name and slot 1 the sprite name; codes that do not start with
		// "t", or unknown "t" codes, leave both slots null. rewardType needs at least one
		// character, because Substring(0,1) throws on an empty string.
		string[] spriteInfo = new string[2];
		// 道具
		if(rewardType.Substring(0,1).Equals("t"))
		{
			// Item codes are matched as whole strings, so "t1" matches nothing here.
			if(rewardType == "t000")
			{
				spriteInfo[0] = "神秘盒子";
				spriteInfo[1] = "shenmihezi_icon";
			}
			else if(rewardType == "t001")
			{
				spriteInfo[0] = "开局冲刺";
				spriteInfo[1] = "IconSkillStartRush";
			}
			else if(rewardType == "t002")
			{
				spriteInfo[0] = "经验倍增";
				spriteInfo[1] = "jingyanbeizeng_icon";
			}
			else if(rewardType == "t003")
			{
				spriteInfo[0] = "生命接力";
				spriteInfo[1] = "shengmingjieli_icon";
			}
			else if(rewardType == "t004")
			{
				spriteInfo[0] = "深海磁石";
				spriteInfo[1] = "IconSkillMagnet";
			}
			else if(rewardType == "t005")
			{
				spriteInfo[0] = "气泡护盾";
				spriteInfo[1] = "IconSkillShield";
			}
			else if(rewardType == "t006")
			{
				spriteInfo[0] = "变大药水";
				spriteInfo[1] = "biandayaoshui_icon";
			}
			else if(rewardType == "t007")
			{
				spriteInfo[0] = "双倍金币";
				spriteInfo[1] = "shuangbeijinbi_icon";
			}
			else if(rewardType == "t008")
			{
				spriteInfo[0] = "金币";
				// isTask only changes the sprite for t008 to t010; every other code ignores it.
				if(isTask)
				{
					spriteInfo[1] = "renwu_jinbi";
				}
				else
				{
					spriteInfo[1] = "coinBIG";
				}
			}
			else if(rewardType == "t009")
			{
				spriteInfo[0] = "钻石";
				if(isTask)
				{
					spriteInfo[1] = "haoyouyoujian_doublediamond";
				}
				else
				{
					spriteInfo[1] = "diamondBIG";
				}
			}
			else if(rewardType == "t010")
			{
				spriteInfo[0] = "体力";
				if(isTask)
				{
					spriteInfo[1] = "haoyouyoujian_doublediamond";
				}
				else
				{
					spriteInfo[1] = "waterBIG";
				}
			}
			else if(rewardType == "t011")
			{
				spriteInfo[0] = "初级角色球";
				spriteInfo[1] = "jueseqiu_diji";
			}
			else if(rewardType == "t012")
			{
				spriteInfo[0] = "高级角色球";
				spriteInfo[1] = "jueseqiu_gaoji";
			}
			else if(rewardType == "t013")
			{
				spriteInfo[0] = "初级宠物蛋";
				spriteInfo[1] = "chongwu_chuji";
			}
			else if(rewardType == "t014")
			{
				spriteInfo[0] = "高级宠物蛋";
				spriteInfo[1] = "chongwu_gaoji";
			}
		}
		return spriteInfo;
	}

	/// <summary>
	/// 根据前四位类型代码，创建不同领取物体
	/// </summary>
	public static GameObject GetRewardGameObject(string rewardType)
	{
		// 卡片
		if(rewardType.Substring(0,1).Equals("c"))
		{
			// A new instance is created on each call, and the caller owns it and must destroy it.
			GameObject card = Instantiate(Resources.Load("UI/Player/PlayerCardBook")) as GameObject;
			// Relies on the prefab's child order: the child at index 6 is removed from this copy.
			Destroy(card.transform.GetChild(6).gameObject);
			CardBookSelfControl controller = card.GetComponent<CardBookSelfControl>();
			controller.isCanClick = false;
			// The id is the code without its first character, e.g. "c12" gives 12.
			controller.RefreshBookData(int.Parse(rewardType.Remove(0,1)),true);
			return card;
		}
		// 泡泡
		else if(rewardType.Substring(0,1).Equals("b"))
		{
			GameObject tail = Instantiate(Resources.Load("UI/Tail/TailContainer")) as GameObject;
			// Removes the collider and the input-related components so the copy does not react to
			// touches or dragging.
			Destroy(tail.GetComponent<BoxCollider>());
			Destroy(tail.GetComponent<UIDragScrollView>());
			Destroy(tail.GetComponent<MyButton>());
			Destroy(tail.GetComponent<TailContainerButton>());
			Destroy(tail.GetComponent<tk2dUIItem>());
			Destroy(tail.transform.GetChild(5).gameObject);
			// Child 7 is the label and child 1 the sprite; an unknown "b" code still shows the
			// label with the prefab's default text and sprite.
			tail.transform.GetChild(7).gameObject.SetActive(true);
			if(rewardType.Equals("b000"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_laji";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "透明泡泡";
			}
			else if(rewardType.Equals("b001"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_yinfu";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "电音泡泡";
			}
			else if(rewardType.Equals("b002"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_zuanshijinbi";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "土豪泡泡";
			}
			else if(rewardType.Equals("b003"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_caihong";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "仙尘泡泡";
			}
			else if(rewardType.Equals("b004"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_shuiguo";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "夏日泡泡";
			}
			else if(rewardType.Equals("b005"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_hudie";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "蝶舞泡泡";
			}
			else if(rewardType.Equals("b006"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_shandian";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "光电泡泡";
			}
			else if(rewardType.Equals("b007"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_duolazi";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "糖果泡泡";
			}
			else if(rewardType.Equals("b008"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_xuehua";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "冰雪泡泡";
			}
			else if(rewardType.Equals("b009"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_chibang";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "心恋泡泡";
			}
			else if(rewardType.Equals("b010"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_huojianpao";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "战争泡泡";
			}
			else if(rewardType.Equals("b011"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_xin";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "少女泡泡";
			}
			else if(rewardType.Equals("b012"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_xuanfeng";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "飓风泡泡";
			}
			else if(rewardType.Equals("b013"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_caiyun";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "繁花泡泡";
			}
			else if(rewardType.Equals("b014"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_fengye";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "秋意泡泡";
			}
			else if(rewardType.Equals("b015"))
			{
				tail.transform.GetChild(1).GetComponent<UISprite>().spriteName = "paopao_jindouyun";
				tail.transform.GetChild(7).GetComponent<UILabel>().text = "筋斗云泡泡";
			}
			return tail;
		}
		// 宠物
		else if(rewardType.Substring(0,1).Equals("p"))
		{
			GameObject pet = Instantiate(Resources.Load("UI/Pet/PetCardBook")) as GameObject;
			Destroy(pet.transform.GetChild(6).gameObject);
			PetBookSelfControl controller = pet.GetComponent<PetBookSelfControl>();
			controller.isCanClick = false;
			// "p7" refreshes the book for pet id 7.
			controller.RefreshBookData(int.Parse(rewardType.Remove(0,1)));
			return pet;
		}
		// Any other first character gives null, so callers must check the result.
		return null;
	}

	/// <summary>
	/// 领取奖励
	/// </summary>
	public int CollectReward(string rewardType, int rewardCount)
	{
		// 卡片，需要创建卡片并获取
		if(rewardType.Substring(0,1).Equals("c"))
		{
			// "c5" gives player index 5, which is used to read that player's topStar; game data
			// then maps the star to the new card's starting level and starting star.
			int playerID = int.Parse(rewardType.Remove(0,1));
			LitJson.JsonData players = PlayerDataProvider.getPlayers();
			int star = int.Parse(players[playerID]["topStar"].ToString());
			int insertID = ServiceFactory.SharedFactory.GetCardService().CreateTargetCard( 
							playerID,
							ServiceFactory.SharedFactory.GetGameDataService().GetStartLevelForStar(star),
							ServiceFactory.SharedFactory.GetGameDataService().GetStartStarForStar(star));
			// Only the card branch returns a real value, the id of the inserted card.
			return insertID;
		}
		// 泡泡，只需获取
		else if(rewardType.Substring(0,1).Equals("b"))
		{
			int tailID = int.Parse(rewardType.Remove(0,1));
			// For tails and pets rewardCount is ignored, and one item is granted per call.
			ServiceFactory.SharedFactory.GetTailService().GiveTail(tailID);
		}
		else if(rewardType.Substring(0,1).Equals("p"))
		{
			int petID = int.Parse(rewardType.Remove(0,1));
			// BuyTargetPet upgrades the pet if it is already owned and marks it owned otherwise.
			ServiceFactory.SharedFactory.GetPetDataService().BuyTargetPet(petID);
		}
		// 道具
		else if(rewardType.Substring(0,1).Equals("t"))
		{
			if(rewardType == "t000")
			{
				// The box itself cannot be granted, so this only logs an error and grants nothing.
				Debug.LogError("神秘盒子不能得到神秘盒子");
			}
			else if(rewardType == "t001")
			{
				// t001 to t007 add rewardCount to the matching tool's count.
				ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.DIE_RUSH,rewardCount);
			}
			else if(rewardType == "t002")
			{
				ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP,rewardCount);
			}
			else if(rewardType == "t003")
			{
				ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.LIFE_RELAY,rewardCount);
			}
			else if(rewardType == "t004")
			{
				ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.MAGNET,rewardCount);
			}
			else if(rewardType == "t005")
			{
				ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.SHIELD,rewardCount);
			}
			else if(rewardType == "t006")
			{
				ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.ENLARGE,rewardCount);
			}
			else if(rewardType == "t007")
			{
				ServiceFactory.SharedFactory.GetToolService().AddToolCount(TOOL_TYPE.DOULE_COIN,rewardCount);
			}
			else if(rewardType == "t008")
			{
				ServiceFactory.SharedFactory.GetUserInfoService().AddCoinCount(rewardCount);
				// Currency changes post a notification so the on-screen counts refresh; t011 to
				// t014 post none.
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
			}
			else if(rewardType == "t009")
			{
				ServiceFactory.SharedFactory.GetUserInfoService().AddDiamondCount(rewardCount);
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT);
			}
			else if(rewardType == "t010")
			{
				ServiceFactory.SharedFactory.GetUserInfoService().AddStrengthCount(rewardCount,true);
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_STAMINA_COUNT);
			}
			else if(rewardType == "t011")
			{
				ServiceFactory.SharedFactory.GetUserInfoService().AddFreeCoinCardCount(rewardCount,true);
			}
			else if(rewardType == "t012")
			{
				ServiceFactory.SharedFactory.GetUserInfoService().AddFreeDiamondCardCount(rewardCount,true);
			}
			else if(rewardType == "t013")
			{
				ServiceFactory.SharedFactory.GetUserInfoService().AddFreeCoinPetCount(rewardCount,true);
			}
			else if(rewardType == "t014")
			{
				ServiceFactory.SharedFactory.GetUserInfoService().AddFreeDiamondPetCount(rewardCount,true);
			}
		}
		// Every category except cards returns -1, including codes that match nothing.
		return -1;
	}
}
