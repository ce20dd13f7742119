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

	[Fact]
	public void AChallengeBallStartsTheBadgeRunOnTheFirstUnfinishedTasksMap()
	{
		ServiceFactory sf = Fresh.Save();
		sf.GetGuideService().SetGuideIndex(-1);
		sf.GetBadgeService().UpdateToNextBadge();
		((BadgeService)sf.GetBadgeService()).SetCanDoBadgeChallange(true);
		// Badge 1 holds tasks 3002 and 3003; 3002 is done.
		sf.GetTaskService().SetTaskIsComplete(3002, true);
		string asked = null;
		Engine.LevelLoader = name => asked = name;
		new GameObject("LoadingScreen").transform.parent = new GameObject("UIPreLoader").transform;
		new GameObject("3-ChallangeMessage");
		new GameObject("BadgePage").AddComponent<BadgePageController>();
		GameObject button = new GameObject("GoToChallange");
		button.AddComponent<GoToChallange>();
		Engine.Step();
		int balls = UserInfoService.SharedUserInfoService.GetChallangeBallCount();
		button.SendMessage("StartChallange");
		Engine.Run(60);
		Engine.LevelLoader = null;
		Assert.Equal(balls - 1, UserInfoService.SharedUserInfoService.GetChallangeBallCount());
		Assert.Equal(4, sf.GetGameModeService().GetCurrentGameMode());
		Assert.Equal("sceneRoadBlock_yu_0320", asked);
		// level_map_3003: two rows, the first starting g_start.
		LevelManager levels = new GameObject("LevelManager").AddComponent<LevelManager>();
		Assert.Equal(2, levels.levelMap.Count);
		Assert.Equal("g_start", levels.levelMap[0][0][0]);
	}

	[Fact]
	public void EncyclopediaCardsShowACharactersTopStarInfoAndAPetsQuality()
	{
		ServiceFactory sf = Fresh.Save();
		// The book page: child 0 the character book (0/0: name, multiplier, model, skill, stars, frame), child 1 the pet book.
		GameObject page = new GameObject("BookPage");
		Transform book = Fresh.Tree("0", Fresh.Tree("0", page, 0, 0), 6, 0).transform;
		for (int i = 0; i < 6; i++) Fresh.Tree(i.ToString(), book.gameObject, i == 3 ? 3 : 0, 1);
		for (int i = 0; i < 14; i++) new GameObject(i.ToString()) { transform = { parent = book.GetChild(5) } }.AddComponent<UISprite>();
		Transform petBook = Fresh.Tree("0", Fresh.Tree("1", page, 0, 0), 5, 3).transform;
		petBook.GetChild(4).gameObject.AddComponent<UISprite>();
		Fresh.Tree("0", (GameObject)Resources.Load("UI/Homepage/character6"), 0, 0);
		for (int i = 0; i < 3; i++) Fresh.Tree(i.ToString(), (GameObject)Resources.Load("PrimitiveObjects/InGameCharacters/character6"), 2, 3);
		Pet pet = sf.GetPetDataService().GetAllPets()[1];
		Fresh.Tree("0", (GameObject)Resources.Load("UI/Pet/PetFront" + pet.id), 0, 0);
		Fresh.Tree("0", (GameObject)Resources.Load("pets/" + pet.model), 2, 3);
		page.AddComponent<BookPageController>();
		CardBookSelfControl card = new GameObject("card").AddComponent<CardBookSelfControl>();
		PetBookSelfControl petCard = new GameObject("pet").AddComponent<PetBookSelfControl>();
		Engine.Step();

		// Character 6 (企鹅) tops out at 4 stars.
		card.characterID = 6;
		card.ClickThis();
		Assert.Equal("企鹅", book.GetChild(0).GetComponent<UILabel>().text);
		IGameDataService data = sf.GetGameDataService();
		Assert.Equal(data.GetCardScoreMultiplier(4, data.GetTopLevelForStar(4), 6).ToString("f1"), book.GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal(4, book.GetChild(4).childCount);
		Assert.Equal("juese_biankuang_heng_lanse", book.GetChild(5).GetChild(4).GetComponent<UISprite>().spriteName);
		Assert.Contains("\n", book.GetChild(3).GetChild(2).GetComponent<UILabel>().text);

		petCard.PetID = pet.id;
		petCard.ClickThis();
		Assert.Equal(pet.name, petBook.GetChild(0).GetComponent<UILabel>().text);
		Assert.StartsWith("chongwutujian_", petBook.GetChild(4).GetComponent<UISprite>().spriteName);
		Assert.NotEqual("chongwutujian_", petBook.GetChild(4).GetComponent<UISprite>().spriteName);
	}
}
