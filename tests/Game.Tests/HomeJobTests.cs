namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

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
	static HomeControler Home()
	{
		GameObject home = new GameObject("HomePage");
		new GameObject("HomeActive").transform.parent = home.transform;
		HomeControler c = home.AddComponent<HomeControler>();
		Engine.Step();
		return c;
	}

	static void ShowHome()
	{
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_HOME_ACTIVE_SHOW);
		Engine.Step();
		Engine.Step();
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
		HomeJobWatcher w = HomeJobWatcher.Make();
		Home();
		int cards = sf.GetUserInfoService().GetFreeCoinCardCount();
		ShowHome();
		Assert.Equal(cards + 1, sf.GetUserInfoService().GetFreeCoinCardCount());
		Assert.Contains(NotificationConstant.UI_SIGN_IN_PAGE_SHOW, w.got);
		Assert.Contains(NotificationConstant.UI_GENERAL_POP, w.got);
		Assert.Equal("徽章挑战机会出现", w.last[ConmonPop.GENERAL_MESSAGE_KEY]);
		Assert.True(sf.GetBadgeService().GetCanDoBadgeChallange());

		// Signed in today: the second show the same day gives no card, no sign-in and no notice.
		sf.GetTimeService().UseDailyAmountCount(SignInService.SIGN_IN_IS_COMPLETE_KEY);
		w.got.Clear();
		ShowHome();
		Assert.Equal(cards + 1, sf.GetUserInfoService().GetFreeCoinCardCount());
		Assert.Empty(w.got);
	}

	[Fact]
	public void HomeGuardsSendNoStaminaToTheShortagePromptAndKeepThePetPageLocked()
	{
		ServiceFactory sf = Fresh.Save();
		HomeJobWatcher w = HomeJobWatcher.Make();
		HomeControler home = Home();
		sf.GetUserInfoService().AddStrengthCount(-sf.GetUserInfoService().GetStrengthCount(), true);
		home.HomeGotoToolBuy();
		home.HomeGotoPet();
		Assert.Equal(new[] { NotificationConstant.UI_STAMINA_SHORTAGE, NotificationConstant.UI_SIMPLE_PANEL_SHOW }, w.got);
		Assert.Equal("需获得黄金徽章解锁宠物", w.last[ConmonPop.SIMPLE_MESSAGE_KEY]);
		// At the gold badge the pet page opens.
		while (sf.GetBadgeService().GetBadgeLevel() < 3) sf.GetBadgeService().UpdateToNextBadge();
		home.HomeGotoPet();
		Assert.Equal(NavigationStep.PET_PAGE, w.last[NavigationController.CURRENT_NAVIGATION_KEY]);
	}
}
