/*
 * Works the home level's pages through clicks only. Each test starts from Fresh.Home, reached with
 * Click and Label through the static import. It seeds the save through the services, clicks button
 * paths on the live layout, then checks the labels shown and the services' counts. GameObject.Find
 * only sees active objects, so Assert.Null on a path means that element is hidden or gone. A
 * closed page is checked by its controller having no children left.
 */
namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static GameTests.Fresh;

// The task book, the badge page, sign-in and mail, opened from the home level's buttons and worked
// through their own buttons, on the project's layouts.
public class TaskPageTests
{
	/// <summary>
	/// Each page root is a clone under its controller; every lookup below appends a child path to
	/// one of these roots.
	/// </summary>
	const string TaskPage = "UI Root/TaskPageController/TaskPageContainer(Clone)/";
	const string BadgePage = "UI Root/BadgePageController/BadgePageContainer(Clone)/";
	const string MailPage = "UI Root/MailActiveController/MailPage/";

	[Fact]
	public void TheTaskBookPaysTheFinishedMainTaskFromItsClaimButton()
	{
		ServiceFactory sf = Home(false);
		sf.GetGameModeService().SetCurrentGameMode(GameModeService.NORMAL_MODE);
		// Task 2001: finish a classic run, for 200 coins.
		sf.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_STAR_GAME_CLASSIC, 1);
		Click("UI Root/HomePage/HomeActive/HomeGoToTask");
		Assert.Equal("完成一局经典模式", Label(TaskPage + "main/title/disc"));
		Assert.Equal("200", Label(TaskPage + "main/rewards/RewardCard(Clone)/count"));
		// A finished main task shows no go button, only claim.
		Assert.Null(GameObject.Find(TaskPage + "main/go"));
		int coins = sf.GetUserInfoService().GetCoinCount();

		Click(TaskPage + "main/claim");
		Assert.Equal(coins + 200, sf.GetUserInfoService().GetCoinCount());
		// Claiming moves the main task on to 2002. Its claim button then disappears because that
		// task is unfinished.
		Assert.Equal(2002, sf.GetTaskService().GetMainTasks().id);
		Assert.Equal("累计收集500金币", Label(TaskPage + "main/title/disc"));
		Assert.Null(GameObject.Find(TaskPage + "main/claim"));
		Click(TaskPage + "close");
		Assert.Equal(0, GameObject.Find("UI Root/TaskPageController").transform.childCount);
	}

	[Fact]
	public void TheDailyTabPaysAFinishedDailyTaskAndRepicksTheOthersForCoins()
	{
		ServiceFactory sf = Home(false);
		ITaskService tasks = sf.GetTaskService();
		// Setting the progress and the complete flag directly gives the daily tab a finished row
		// without playing a run.
		Task first = tasks.GetTodayDailyTasks()[0];
		tasks.SetTaskProgressCurrentCount(first.id, first.targetCount);
		tasks.SetTaskIsComplete(first.id, true);
		Click("UI Root/HomePage/HomeActive/HomeGoToTask");
		Click(TaskPage + "dailyOff");
		Assert.Null(GameObject.Find(TaskPage + "main"));
		Assert.NotNull(GameObject.Find(TaskPage + "dailyOn"));
		// Rows are found by task id, so the path follows whichever task today's list put first.
		string row = TaskPage + "daily/scroll/rows/TaskRow(Clone)/" + first.id + "/";
		Assert.Equal(first.targetCount + "/" + first.targetCount, Label(row + "count"));
		int diamonds = sf.GetUserInfoService().GetDiamondCount();

		// Row 0 pays diamonds (t009).
		Click(row + "state/claim");
		Assert.True(tasks.GetTaskIsGetReward(first.id));
		Assert.Equal(diamonds + first.rewards[0].rewardCount, sf.GetUserInfoService().GetDiamondCount());
		Assert.NotNull(GameObject.Find(row + "state/done"));

		// Repicking costs 500 coins: the finished slot stays, each other slot gets another task.
		List<int> before = tasks.GetTodayDailyTasks().Select(t => t.id).ToList();
		// Setting the coins to exactly 500 makes a 500-coin repick leave 0. That proves the price
		// without depending on the starting balance.
		sf.GetUserInfoService().AddCoinCount(500 - sf.GetUserInfoService().GetCoinCount());
		Click(TaskPage + "daily/repick");
		List<int> after = tasks.GetTodayDailyTasks().Select(t => t.id).ToList();
		Assert.Equal(0, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal(1, tasks.GetDailyTaskRefreshCount());
		Assert.Equal(before[0], after[0]);
		// Slots 1 to 3 must each change while slot 0, already claimed, keeps its task.
		for (int i = 1; i < 4; i++) Assert.NotEqual(before[i], after[i]);
		Assert.NotNull(GameObject.Find(TaskPage + "daily/scroll/rows/TaskRow(Clone)/" + after[3]));
	}

	[Fact]
	public void TheBadgePageSpendsABallToStartTheChallengeRun()
	{
		ServiceFactory sf = Home(true);
		sf.GetBadgeService().UpdateToNextBadge();
		((BadgeService)sf.GetBadgeService()).SetCanDoBadgeChallange(true);
		// Badge 1 holds tasks 3002 and 3003; 3002 is done, so 3003 is played.
		sf.GetTaskService().SetTaskIsComplete(3002, true);
		Click("UI Root/HomePage/HomeActive/HomeGoToBadgeTask");
		Engine.Step();
		Assert.Null(GameObject.Find(BadgePage + "unable"));
		string active = BadgePage + "challange/tasks/list/ActiveBadgeTaskRow(Clone)/row/";
		Assert.Equal("单局跳过20个障碍", Label(active + "disc"));
		Assert.Equal(2, GameObject.Find(active + "3-ChallangeMessage/balls").transform.childCount);
		Assert.NotNull(GameObject.Find(BadgePage + "challange/tasks/list/NormalBadgeTaskRow(Clone)/row/box/tick"));
		string asked = null;
		// Recording the requested level name instead of loading keeps the test on the home level.
		Engine.LevelLoader = name => asked = name;
		int balls = UserInfoService.SharedUserInfoService.GetChallangeBallCount();

		Click(active + "3-ChallangeMessage/go");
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
	public void TheBadgePageRaisesTheBadgeWhenItsTasksAreDoneAndClosesHome()
	{
		ServiceFactory sf = Home(true);
		((BadgeService)sf.GetBadgeService()).SetCanDoBadgeChallange(true);
		// Completing every task of badge 0 and recording the last one as active makes opening the
		// badge page show the raise page first.
		foreach (Task t in sf.GetTaskService().GetBadgeTasks(0)) sf.GetTaskService().SetTaskIsComplete(t.id, true);
		sf.GetBadgeService().SetLastActiveBadgeTaskId(sf.GetTaskService().GetBadgeTasks(0).Last().id);
		// Slot 1 starts locked, so the raise can be seen to unlock it.
		Assert.False(sf.GetLineUpService().GetSlotStatusIsUnLock(1));
		Click("UI Root/HomePage/HomeActive/HomeGoToBadgeTask");
		Assert.Equal("huizhang_1", GameObject.Find("UI Root/UpdateBadgeLevelPage/Panel/NewBadge").GetComponent<UISprite>().spriteName);
		Engine.Run(60);

		Click("UI Root/UpdateBadgeLevelPage/Panel/Sure");
		Assert.Null(GameObject.Find("UI Root/UpdateBadgeLevelPage/Panel"));
		Assert.Equal(1, sf.GetBadgeService().GetBadgeLevel());
		Assert.True(sf.GetLineUpService().GetSlotStatusIsUnLock(1));
		// The page comes back for the bronze badge.
		Assert.Equal("白银挑战", Label(BadgePage + "unable/message/name"));
		Click(BadgePage + "close");
		Assert.Equal(0, GameObject.Find("UI Root/BadgePageController").transform.childCount);
	}

	[Fact]
	public void SignInPaysTheDaysPrizeOnceADay()
	{
		ServiceFactory sf = Home(false);
		int coins = sf.GetUserInfoService().GetCoinCount();
		Click("UI Root/HomePage/HomeActive/SignInButton");
		string page = "UI Root/SignInPageController/SignInPageContainer(Clone)/";
		// A clean save has zero signed-in days.
		Assert.Equal("0", Label(page + "labels/days"));
		// Day 1 of SignInList: t008 220.
		Assert.Equal("x220", Label(page + "list/1/today/count"));

		// The button and then the day-1 tile are clicked. Afterwards the paid coins, the day
		// count, the got mark and the missing button show that today's prize was taken and cannot
		// be taken again.
		Click(page + "button");
		Click(page + "list/1");
		Engine.Run(40);
		Assert.Equal(1, sf.GetSignInService().GetSignInTotalDay());
		Assert.Equal(coins + 220, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal("1", Label(page + "labels/days"));
		Assert.NotNull(GameObject.Find(page + "list/1/got"));
		Assert.Null(GameObject.Find(page + "button"));
		Click(page + "close");
		Assert.Equal(0, GameObject.Find("UI Root/SignInPageController").transform.childCount);
	}

	[Fact]
	public void MailPaysItsGiftsAndShowsTheNotice()
	{
		ServiceFactory sf = Home(false);
		int coins = sf.GetUserInfoService().GetCoinCount();
		int diamonds = sf.GetUserInfoService().GetDiamondCount();
		Click("UI Root/HomePage/HomeActive/HomeGoToMail");
		// This save starts with eight friend mails, and taking one drops the count to seven.
		Assert.Equal("8", Label(MailPage + "FriendTab/Count/Label"));
		Assert.Equal("x500", Label(MailPage + "FriendList/0/count"));

		// Friend mail 0 gives 500 coins.
		Click(MailPage + "FriendList/0/take");
		Assert.Equal(coins + 500, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal("7", Label(MailPage + "FriendTab/Count/Label"));

		// System mail 0 is a notice: read, it opens the text; mail 2 gives 10 diamonds.
		Click(MailPage + "SystemTab");
		Assert.Equal("4", Label(MailPage + "SystemTab/Count/Label"));
		// Opening notice 0 shows its text and lowers the system count from 4 to 3. Opening mail 2
		// pays 10 diamonds and removes the mail, so GetSystemMail(2) then returns null.
		Click(MailPage + "SystemList/0/open");
		Assert.Equal(sf.GetMailService().GetSystemMail(0).text, Label("UI Root/SystemAnnouncement/Announcement/Content/Text"));
		Assert.Equal("3", Label(MailPage + "SystemTab/Count/Label"));
		Click("UI Root/SystemAnnouncement/Announcement/Close");
		Click(MailPage + "SystemList/2/open");
		Assert.Equal(diamonds + 10, sf.GetUserInfoService().GetDiamondCount());
		Assert.Null(sf.GetMailService().GetSystemMail(2));

		// Take-all empties the friend list.
		Click(MailPage + "FriendTab");
		Click(MailPage + "ReceiveAllFriendMail");
		Assert.Empty(sf.GetMailService().GetFriendMails());
		// With no friend mail left, the tab's count badge is hidden, so Find returns null.
		Assert.Null(GameObject.Find(MailPage + "FriendTab/Count"));
		Click(MailPage + "Close");
		// TrimEnd drops the trailing slash so that Find looks up the page object itself.
		Assert.Null(GameObject.Find(MailPage.TrimEnd('/')));
	}
}
