namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static GameTests.Fresh;

// Records the notifications the home jobs post, by name, with their data.
public class HomeJobWatcher : MonoBehaviour
{
	public List<string> got = new List<string>();
	public Hashtable last;

	void Got(Notification n) { got.Add(n.name); last = n.data; }
	void GeneralPop(Notification n) { Got(n); }
	void SimplePanelShow(Notification n) { Got(n); }
	void StaminaShortage(Notification n) { Got(n); }
	void SignInPageShow(Notification n) { Got(n); }
	void NavigationPageShow(Notification n) { Got(n); }

	public static HomeJobWatcher Make()
	{
		HomeJobWatcher w = new GameObject("watcher").AddComponent<HomeJobWatcher>();
		foreach (string n in new[] { NotificationConstant.UI_GENERAL_POP, NotificationConstant.UI_SIMPLE_PANEL_SHOW, NotificationConstant.UI_STAMINA_SHORTAGE,
			NotificationConstant.UI_SIGN_IN_PAGE_SHOW, NotificationConstant.UI_NAVIGATION_PAGE_SHOW })
			NotificationCenter.DefaultCenter.AddObserver(w, n);
		return w;
	}
}

public class HomeJobTests
{
	// The home level as the start puts it in at a level load.
	static void Home()
	{
		Engine.LevelLoader = HomeScene.Build;
		Application.LoadLevel("UI_0320_Final");
		Engine.Run(5);
		Engine.LevelLoader = null;
	}

	[Fact]
	public void HomeShowGivesTheFreeCardOnceADayOpensSignInAndNoticesTheBadgeChallenge()
	{
		ServiceFactory sf = Fresh.Save();
		sf.GetGuideService().SetGuideIndex(-1);
		// A tail worn and upgraded lifts the multiplier over the wood badge's 3.5.
		Tail tail = sf.GetTailService().GetAllTails()[1];
		sf.GetTailService().BuyTail(tail.id);
		sf.GetTailService().UseTail(tail.id);
		for (int i = 0; i < 20 && sf.GetUserInfoService().GetBaseScoreMultiplier() < 3.5f; i++) sf.GetTailService().UpgradeTail(tail.id);
		int cards = sf.GetUserInfoService().GetFreeCoinCardCount();
		Home();
		Assert.Null(GameObject.Find("UI Root/UIPreLoader/LoadingScreen"));
		Assert.Equal(cards + 1, sf.GetUserInfoService().GetFreeCoinCardCount());
		Assert.NotNull(GameObject.Find("UI Root/SignInPageController/SignInPageContainer(Clone)"));
		Assert.Equal("徽章挑战机会出现", GameObject.Find("UI Root/ConmonPop/GeneralPop/Label").GetComponent<UILabel>().text);
		Assert.True(sf.GetBadgeService().GetCanDoBadgeChallange());

		// Signed in today: the home shown again the same day gives no card, no sign-in and no notice.
		sf.GetTimeService().UseDailyAmountCount(SignInService.SIGN_IN_IS_COMPLETE_KEY);
		Home();
		Assert.Equal(cards + 1, sf.GetUserInfoService().GetFreeCoinCardCount());
		Assert.Null(GameObject.Find("UI Root/SignInPageController/SignInPageContainer(Clone)"));
		Assert.Null(GameObject.Find("UI Root/ConmonPop/GeneralPop"));
	}

	[Fact]
	public void HomeGuardsSendNoStaminaToTheShortagePromptWhichLeadsToTheMarketAndKeepThePetPageLocked()
	{
		ServiceFactory sf = Fresh.Save();
		sf.GetGuideService().SetGuideIndex(-1);
		Home();
		sf.GetUserInfoService().AddStrengthCount(-sf.GetUserInfoService().GetStrengthCount(), true);
		Click("UI Root/HomePage/HomeActive/HomeGotoToolBuy");
		Assert.NotNull(GameObject.Find("UI Root/PayorController/StaminaShortage"));
		Assert.Equal(0, GameObject.Find("UI Root/ToolBuyPageController").transform.childCount);
		// The prompt's button leads to the stamina market and closes the prompt.
		Click("UI Root/PayorController/StaminaShortage/Market");
		Assert.NotNull(GameObject.Find("UI Root/MarketActiveControler/MarketStaminaContainer(Clone)/3-StaminaMarket"));
		Assert.Null(GameObject.Find("UI Root/PayorController/StaminaShortage"));
		Click("UI Root/NavigationController/Back");
		Click("UI Root/HomePage/HomeActive/HomeGotoPet");
		Assert.Equal("需获得黄金徽章解锁宠物", GameObject.Find("UI Root/ConmonPop/SimplePanel/Content/Label").GetComponent<UILabel>().text);
		Assert.Equal(0, GameObject.Find("UI Root/PetPageActiveController").transform.childCount);
	}
}
