namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Threading;
using UnityEngine;
using Xunit;
using static GameTests.Fresh;

// The event pages as the start runs them: the home level, the event list and pictures from the
// stand-in game server (on a free loopback port), the pages' layouts and their own buttons.
public class EventPageTests : GameServerTests
{
	const string Hall = "UI Root/EventPageActiveController/EventPageContainer(Clone)";
	const string Detail = "UI Root/EventDetailActiveController/EventDetailPageContainer(Clone)";
	const string Shop = "UI Root/EventMarketActiveController/EventMarketPageContainer(Clone)";
	const string Board = "UI Root/EventRankPanelActiveController/EventRankPageContainer(Clone)";

	// The home level of a save at that badge, once HomeControler has kept the server's event list
	// (and sent the score a run left unsent, if any) and the loading screen has given way to the home.
	static ServiceFactory Home(int badge, UpdateScoreParamJson unsent = null)
	{
		ServiceFactory sf = Fresh.Save();
		while (sf.GetBadgeService().GetBadgeLevel() < badge) sf.GetBadgeService().UpdateToNextBadge();
		if (unsent != null) unsent.userId = sf.GetUserService().GetUserId(); // this save's player
		if (unsent != null) sf.GetEventLocalService().SaveUpdateScoreParm(unsent);
		if (unsent != null) sf.GetEventLocalService().SetLastUpdateScoreParmSuccess(false);
		HomeScene.Build("UI_0320_Final");
		WaitForHome(() => unsent == null || sf.GetEventLocalService().GetLastUpdateScoreParmSuccess());
		sf.GetGuideService().SetGuideIndex(-1);
		return sf;
	}

	// Until HomeControler has kept the server's event list (and sent is true) and the loading screen has
	// given way to the home, then the frame in which the home's daily checks run.
	static void WaitForHome(Func<bool> sent)
	{
		Func<bool> done = () => ServiceFactory.SharedFactory.GetEventLocalService().GetAllEvents() != null && sent()
			&& GameObject.Find("UI Root/UIPreLoader/LoadingScreen") == null;
		StepUntil(done, 500);
		Assert.True(done(), "no event list");
		Engine.Step(); // the home's daily checks run a frame after it shows
	}

	[Fact]
	public void TheEventButtonPopsBelowTheSilverBadgeAndOpensTheHallFromIt()
	{
		Home(1);
		HomeJobWatcher w = HomeJobWatcher.Make();
		Click("UI Root/HomePage/HomeActive/HomeGoToEvent");
		Assert.Equal("还未解锁白银徽章，无法参加赛事", w.last[ConmonPop.GENERAL_MESSAGE_KEY]);
		Assert.Null(GameObject.Find(Hall));
		ServiceFactory.SharedFactory.GetBadgeService().UpdateToNextBadge();
		Click("UI Root/HomePage/HomeActive/HomeGoToEvent");
		Assert.NotNull(GameObject.Find(Hall));
	}

	[Fact]
	public void TheHallListsTheEventsAndTheDetailPageJoinsTheDailyEvent()
	{
		ServiceFactory sf = Home(2);
		HomeJobWatcher w = HomeJobWatcher.Make();
		string asked = null;
		Engine.LevelLoader = name => asked = name;
		Click("UI Root/HomePage/HomeActive/HomeGoToEvent");
		Assert.Equal("每日赛事", Label(Hall + "/list/MyDailyEvent/name"));
		Assert.Equal("日常赛", Label(Hall + "/list/MyDailyEvent/kind"));
		Assert.Equal(2, GameObject.Find(Hall + "/list").transform.childCount);
		// The weekly (silver) event needs the platinum badge.
		Click(Hall + "/list/EventPanel(Clone)/2");
		Assert.Equal("获得铂金徽章解锁", w.last[ConmonPop.SIMPLE_MESSAGE_KEY]);
		Assert.NotNull(GameObject.Find(Hall));

		Click(Hall + "/list/MyDailyEvent/1");
		Assert.Null(GameObject.Find(Hall));
		Assert.Equal("5/5", Label(Detail + "/limit/0-limitCount"));
		Assert.Equal("未上榜", Label(Detail + "/details/rank/number"));
		Assert.Equal("1,000米", Label(Detail + "/details/milestones/marks/1000/meters"));
		// Not joined yet: no rank board.
		Click(Detail + "/details/rank/1");
		Assert.Equal("必须要参加一次赛事才能查看排名哦", w.last[ConmonPop.SIMPLE_MESSAGE_KEY]);

		Click(Detail + "/normalButtons/start");
		Assert.Equal("赛事道具", Label(Detail + "/title"));
		Click(Detail + "/goButtons/go");
		Engine.Run(30);
		Engine.LevelLoader = null;
		Assert.Equal("sceneRoadBlock_yu_0320", asked);
		Assert.Equal(8, sf.GetGameModeService().GetCurrentGameMode());
		Assert.Equal(1, sf.GetEventLocalService().ReadLastUnderwayEventId());
		Assert.Equal(4, sf.GetEventLocalService().GetEventLimitCount(sf.GetEventLocalService().GetAssignEventInfo(1)));
	}

	[Fact]
	public void AScoreSentWhenTheListComesShowsOnTheRankBoard()
	{
		server.AddSamplePlayers(1, 12); // users 0 to 11 with scores 0 to 11
		// A run's score that could not be sent: the home sends it once the event list has come.
		ServiceFactory sf = Home(2, new UpdateScoreParamJson { eventId = 1, score = 500, scoreMultiple = 1500, member1 = 3, member2 = -1, member3 = -1, member4 = -1 });
		Assert.Equal(1, sf.GetEventLocalService().GetUserRankInEvent(1));
		Click("UI Root/HomePage/HomeActive/HomeGoToEvent");
		Click(Hall + "/list/MyDailyEvent/1");
		Click(Detail + "/details/rank/1");
		StepUntil(() => GameObject.Find(Board + "/normal/scroll/list/0") != null, 200);
		Engine.Run(5);
		string row = Board + "/normal/scroll/list/";
		Assert.Equal("500", Label(row + "0/score"));
		Assert.Equal("1.5", Label(row + "0/multiple/star/value"));
		Assert.NotNull(GameObject.Find(row + "0/self/me"));
		Assert.Equal("saishipaihang_jinpai", GameObject.Find(row + "0/rank/medal").GetComponent<UISprite>().spriteName);
		Assert.NotNull(GameObject.Find(row + "0/team/0"));
		Assert.Equal("11", Label(row + "1/score"));
		Assert.Equal("4", Label(row + "3/rank/number"));
		Assert.Null(GameObject.Find(row + "3/rank/medal"));

		Click("UI Root/NavigationController/Back");
		Assert.Null(GameObject.Find(Board));
		Assert.Equal(NavigationStep.NONE, NavigationController.GetCurrentNavigationStatus().navigationStep);
	}

	[Fact]
	public void TheEventShopSellsItsPetForEventCoinsAndSaysWhenTheyAreShort()
	{
		ServiceFactory sf = Home(3);
		HomeJobWatcher w = HomeJobWatcher.Make();
		sf.GetUserInfoService().AddEventCoinCount(400);
		Click("UI Root/HomePage/HomeActive/HomeGoToEvent");
		Click(Hall + "/market");
		Assert.Equal("400", Label(Shop + "/coins/count"));
		// ExchangeList: slot 2 is pet 3 for 300, slot 3 pet 9 for 600; slots 0 and 1 are to come.
		Assert.Equal("300", Label(Shop + "/items/2/buy/price"));
		Click(Shop + "/items/2/buy");
		Assert.Equal(100, sf.GetUserInfoService().GetEventCoinCount());
		Assert.True(sf.GetPetDataService().GetPet(3).owned);
		// The bought pet shows on the draw result page until it is confirmed.
		Engine.Run(70);
		Click("UI Root/BuyCardPageController/BuyCardPageContainer(Clone)/ensure");
		Click(Shop + "/items/3/buy");
		Assert.Equal("赛事货币不足", w.last[ConmonPop.SIMPLE_MESSAGE_KEY]);
		Assert.Equal("100", Label(Shop + "/coins/count"));
		Click(Shop + "/items/0/buy");
		Assert.Equal("敬请期待", w.last[ConmonPop.SIMPLE_MESSAGE_KEY]);
		Assert.Equal(100, sf.GetUserInfoService().GetEventCoinCount());

		Click("UI Root/NavigationController/Back");
		Assert.Null(GameObject.Find(Shop));
	}

	[Fact]
	public void AReachedMilestonePaysOnceOnTheDetailPageAndItsPrizePops()
	{
		ServiceFactory sf = Home(2);
		IEventLocalService events = sf.GetEventLocalService();
		// An event run of event 1 of 1500 m: its first milestone (1000, 100 coins) is reached.
		sf.GetGameModeService().SetCurrentGameMode(GameModeService.EVENT_MODE);
		for (int i = 0; i < 3; i++) sf.GetTaskService().AddEventMilestoneTask(events.GetAssignEventTask(events.GetEventTaskIdByEventId(1, i)));
		sf.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_GAME_METERS, 1500);
		sf.GetGameModeService().SetCurrentGameMode(GameModeService.UI_MODE);
		int coins = sf.GetUserInfoService().GetCoinCount();
		Click("UI Root/HomePage/HomeActive/HomeGoToEvent");
		Click(Hall + "/list/MyDailyEvent/1");
		Engine.Run(45);
		Assert.Equal(coins + 100, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal("X100", Label("UI Root/EventPrizeRewardPageController/Panel/Prize1/count"));
		Assert.NotNull(GameObject.Find(Detail + "/details/milestones/marks/1000/check"));
		Assert.Null(GameObject.Find(Detail + "/details/milestones/marks/2000/check"));
		Assert.Equal("奔跑2000米", Label(Detail + "/details/milestones/hint"));

		Click("UI Root/EventPrizeRewardPageController/Panel/Close");
		Assert.Null(GameObject.Find("UI Root/EventPrizeRewardPageController/Panel"));
		Click("UI Root/NavigationController/Back");
		Click("UI Root/HomePage/HomeActive/HomeGoToEvent");
		Click(Hall + "/list/MyDailyEvent/1");
		Engine.Run(45);
		Assert.Equal(coins + 100, sf.GetUserInfoService().GetCoinCount());
	}

	[Fact]
	public void AClosedEventsRankPrizeIsGivenOnceAtHome()
	{
		server.events[0].endDate = DateTime.Now.AddSeconds(1);
		ServiceFactory sf = Home(2);
		IUserInfoService user = sf.GetUserInfoService();
		sf.GetEventLocalService().SetUserGroupId(1, sf.GetUserService().GetUserId(), 1); // joined,
		sf.GetEventLocalService().SetUserRankInEvent(1, 5); // ranked 5th by its upload,
		while (DateTime.Now <= server.events[0].endDate) Thread.Sleep(50); // and the event ends
		int coins = user.GetCoinCount(), diamonds = user.GetDiamondCount();
		Engine.LevelLoader = HomeScene.Build;
		for (int pass = 0; pass < 2; pass++)
		{
			// Home from a run: the loading screen asks for the list again, then the home refreshes.
			Application.LoadLevel("UI_0320_Final");
			Engine.Step();
			WaitForHome(() => true);
			// Ranks 1 to 10 win 10 diamonds and 1000 coins, once.
			Assert.Equal(coins + 1000, user.GetCoinCount());
			Assert.Equal(diamonds + 10, user.GetDiamondCount());
			Assert.Equal(pass == 0, GameObject.Find("UI Root/EventPrizeRewardPageController/Panel") != null);
		}
		Engine.LevelLoader = null;
	}
}
