namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TaskEventTests
{
	// A button under a parent whose name is the slot or mail index, as the rows are built.
	static T Row<T>(string index) where T : Component
	{
		GameObject row = new GameObject(index);
		GameObject button = new GameObject("button");
		button.transform.parent = row.transform;
		T c = button.AddComponent<T>();
		Engine.Step();
		return c;
	}

	// Fills a loaded (blank) prefab with the children its page walks: "name" or "name:Component", "/" for a grandchild.
	static void Prefab(string path, params string[] children)
	{
		GameObject prefab = (GameObject)Resources.Load(path);
		foreach (string spec in children)
		{
			string[] parts = spec.Split(':');
			Transform parent = prefab.transform;
			string[] names = parts[0].Split('/');
			for (int i = 0; i < names.Length - 1; i++) parent = parent.Find(names[i]);
			GameObject child = new GameObject(names[names.Length - 1]);
			child.transform.parent = parent;
			if (parts.Length > 1) child.AddComponent(Type.GetType(parts[1] + ", NGUI"));
		}
	}

	class PayWatcher : MonoBehaviour
	{
		public int fails;
		void SDKPayFail() { fails++; }
	}

	[Fact]
	public void AKpiCompletesTheMainTaskItsRewardIsTakenAndTheDailyTasksAreRepicked()
	{
		ServiceFactory sf = Fresh.Save();
		Prefab("PagePrefab/TaskPageContainer", "main", "main/title", "main/title/disc:UILabel", "main/title/count:UILabel", "main/title/bar:UISprite",
			"main/rewards", "main/go", "main/claim", "daily", "daily/scroll", "daily/scroll/rows",
			"mainOn", "mainOn/tip", "mainOff", "mainOff/tip", "dailyOn", "dailyOn/tip", "dailyOff", "dailyOff/tip");
		Prefab("UI/UIPrefab/TaskRow", "panel", "panel/icon:UISprite", "panel/disc:UILabel", "panel/count:UILabel", "panel/bar:UISprite",
			"panel/state", "panel/state/going", "panel/state/claim", "panel/state/done", "panel/reward:UILabel");
		((GameObject)Resources.Load("UI/UIPrefab/TaskRow")).transform.GetChild(0).gameObject.AddComponent<DailyTaskRewardController>();
		Prefab("UI/UIPrefab/RewardCard", "icon", "icon/sprite:UISprite", "name:UILabel", "count:UILabel");
		GameObject audio = new GameObject("UIAudioController");
		audio.AddComponent<AudioSource>();
		audio.AddComponent<UIAudioController>().taskBookTexiaoAudio = audio.AddComponent<AudioSource>();
		new GameObject("HomePage").AddComponent<HomeControler>();
		TaskPageController page = new GameObject("TaskPage").AddComponent<TaskPageController>();
		Engine.Step();
		sf.GetGameModeService().SetCurrentGameMode(GameModeService.NORMAL_MODE);
		ITaskService tasks = sf.GetTaskService();
		// Task 2001: finish a classic run, for 200 coins.
		tasks.OnKPIChanged(TaskService.TARGET_TYPE_STAR_GAME_CLASSIC, 1);
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_TASK_PANEL_SHOW);
		Transform main = page.transform.GetChild(0).GetChild(0);
		Assert.True(main.GetChild(3).gameObject.activeSelf);
		int coins = sf.GetUserInfoService().GetCoinCount();
		page.GetMainTaskReward();
		Assert.Equal(coins + 200, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal(2002, tasks.GetMainTasks().id);
		Assert.False(main.GetChild(3).gameObject.activeSelf);

		// A finished daily task pays from its row on the daily tab: row 0 is a task paying diamonds.
		Task first = tasks.GetTodayDailyTasks()[0];
		Assert.Equal("t009", first.rewards[0].rewardType);
		tasks.SetTaskProgressCurrentCount(first.id, first.targetCount);
		tasks.SetTaskIsComplete(first.id, true);
		page.dailyTaskShow();
		Transform row = page.transform.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(0);
		Assert.Equal(first.id.ToString(), row.name);
		int diamonds = sf.GetUserInfoService().GetDiamondCount();
		row.SendMessage("SendRewardMessage");
		Assert.True(tasks.GetTaskIsGetReward(first.id));
		Assert.Equal(diamonds + first.rewards[0].rewardCount, sf.GetUserInfoService().GetDiamondCount());

		// Repicking costs 500 coins and swaps the unfinished tasks.
		List<int> before = tasks.GetTodayDailyTasks().Select(t => t.id).ToList();
		sf.GetUserInfoService().AddCoinCount(500 - sf.GetUserInfoService().GetCoinCount());
		page.RepickDailyTasks();
		List<int> after = tasks.GetTodayDailyTasks().Select(t => t.id).ToList();
		Assert.Equal(0, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal(1, tasks.GetDailyTaskRefreshCount());
		// Slot 0 (finished) stays; each unfinished slot gets a task other than its own.
		Assert.Equal(before[0], after[0]);
		for (int i = 1; i < 4; i++) Assert.NotEqual(before[i], after[i]);
	}

	[Fact]
	public void RewardCodesGiveCoinsCardPetAndTail()
	{
		ServiceFactory sf = Fresh.Save();
		IRewardService reward = sf.GetRewardService();
		int coins = sf.GetUserInfoService().GetCoinCount();
		int cards = sf.GetCardService().GetAllCards().Count;
		reward.CollectReward("t008", 200);
		int card = reward.CollectReward("c2", 1);
		reward.CollectReward("p3", 1);
		reward.CollectReward("b2", 1);
		Assert.Equal(coins + 200, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal(cards + 1, sf.GetCardService().GetAllCards().Count);
		Assert.Equal(2, sf.GetCardService().GetCard(card).characterId);
		Assert.True(sf.GetPetDataService().GetPet(3).owned);
		Assert.True(sf.GetTailService().GetTail(2).isBought);
	}

	[Fact]
	public void SignInPaysTheDaysPrizeOnceADay()
	{
		ServiceFactory sf = Fresh.Save();
		Prefab("PagePrefab/SignInPageContainer", "list", "button", "labels", "labels/month:UILabel", "labels/days:UILabel", "effect");
		Prefab("UI/UIPrefab/SignInRow", "prize:UISprite", "got", "count:UILabel", "mark", "today", "today/count:UILabel", "today/light");
		SignInPageController page = new GameObject("SignInPage").AddComponent<SignInPageController>();
		Engine.Step();
		int coins = sf.GetUserInfoService().GetCoinCount();
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_SIGN_IN_PAGE_SHOW);
		page.SignIn();
		page.SignIn();
		Engine.Run(90);
		Assert.Equal(1, sf.GetSignInService().GetSignInTotalDay());
		// Day 1 of SignInList: t008 220.
		Assert.Equal(coins + 220, sf.GetUserInfoService().GetCoinCount());
		Assert.True(page.transform.GetChild(0).GetChild(3).gameObject.activeSelf);
	}

	[Fact]
	public void FriendAndSystemMailGiftsAreCollectedAndTheNoticeIsRead()
	{
		ServiceFactory sf = Fresh.Save();
		IMailService mail = sf.GetMailService();
		int coins = sf.GetUserInfoService().GetCoinCount();
		int diamonds = sf.GetUserInfoService().GetDiamondCount();
		// Friend mail 0 gives 500 coins; system mail 2 gives 10 diamonds; system mail 0 is a notice.
		Row<ReceiveFriendMail>("0").SendMessage("ReceiveMail");
		ReceiveSystemMail gift = Row<ReceiveSystemMail>("x");
		gift.name = "2";
		gift.SendMessage("ReceiveMail");
		ReceiveSystemMail notice = Row<ReceiveSystemMail>("x");
		notice.name = "0";
		notice.SendMessage("ReceiveMail");
		Assert.Equal(coins + 500, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal(diamonds + 10, sf.GetUserInfoService().GetDiamondCount());
		Assert.Equal(7, mail.GetFriendMails().Count);
		Assert.Null(mail.GetSystemMail(2));
		Assert.True(((MailService)mail).GetNotificationMailIsRead(0));
	}

	[Fact]
	public void ADiamondPackIsNotPaidAndGivesNothing()
	{
		ServiceFactory sf = Fresh.Save();
		PayWatcher watcher = new GameObject("watcher").AddComponent<PayWatcher>();
		NotificationCenter.DefaultCenter.AddObserver(watcher, NotificationConstant.UI_SDK_PAY_FAIL);
		int diamonds = sf.GetUserInfoService().GetDiamondCount();
		MarketDiamondBuy pack = Row<MarketDiamondBuy>("0");
		pack.SendMessage("Click");
		Engine.Step();
		Engine.Step();
		Assert.Equal(1, watcher.fails);
		// A late success for the failed request pays nothing either.
		pack.SDKPaySuccess();
		Assert.Equal(diamonds, sf.GetUserInfoService().GetDiamondCount());
	}

	[Fact]
	public void TheInRunCheatSequenceCompletesTheMainTask()
	{
		ServiceFactory sf = Fresh.Save();
		new GameObject("GeneralControler").AddComponent<GeneralControler>();
		InGameCheats cheats = new GameObject("cheats").AddComponent<InGameCheats>();
		Engine.Step();
		// 0101011
		foreach (char c in "0101011") cheats.SendMessage("cheat_" + c);
		Task main = sf.GetTaskService().GetMainTasks();
		Assert.True(sf.GetTaskService().GetTaskIsComplete(main.id));
		Assert.Equal(main.targetCount, sf.GetTaskService().GetTaskProgressCurrentCount(main.id));
	}
}
