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
	public void AReachedEventMilestonePaysItsPrizeOnce()
	{
		ServiceFactory sf = Fresh.Save();
		EventInfo ev = new EventInfo { eventId = 7, markType = TaskService.TARGET_TYPE_SCORE,
			startDate = DateTime.Now.AddDays(-1), endDate = DateTime.Now.AddDays(1), limitType = 0 };
		ev.eventLandMarkPrize = new List<EventLandMarkPrize>();
		foreach (int m in new[] { 500, 1000 })
			ev.eventLandMarkPrize.Add(new EventLandMarkPrize { markCount = m, markPrize = new List<EventPrize> { new EventPrize("t008", m) } });
		IEventLocalService events = sf.GetEventLocalService();
		events.SetEventList(new List<EventInfo> { ev });
		// An event run: its milestone tasks are active in event mode and the run scores 600.
		// (Score, not meters: a meters KPI also reaches the in-flight daily task 1012, which reads the run's Player.)
		sf.GetGameModeService().SetCurrentGameMode(GameModeService.EVENT_MODE);
		for (int i = 0; i < 2; i++) sf.GetTaskService().AddEventMilestoneTask(events.GetAssignEventTask(events.GetEventTaskIdByEventId(7, i)));
		sf.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_SCORE, 600);

		Prefab("UI/Event/scaleMark", "meters:UILabel", "check", "prize:UISprite", "line", "count:UILabel");
		GameObject bar = new GameObject("milestones");
		foreach (string n in new[] { "marks", "fill", "hint", "x", "hint2" }) new GameObject(n).transform.parent = bar.transform;
		new GameObject("sprite").AddComponent<UISprite>().transform.parent = bar.transform.GetChild(1);
		bar.transform.GetChild(2).gameObject.AddComponent<UILabel>();
		EventMilestoneRefresh refresh = bar.AddComponent<EventMilestoneRefresh>();
		int coins = sf.GetUserInfoService().GetCoinCount();
		refresh.RefreshMilestone(ev, false);
		Assert.Equal(coins, sf.GetUserInfoService().GetCoinCount());
		Transform marks = bar.transform.GetChild(0);
		Assert.True(marks.GetChild(0).GetChild(1).gameObject.activeSelf);
		Assert.False(marks.GetChild(1).GetChild(1).gameObject.activeSelf);
		refresh.RefreshMilestone(ev, true);
		refresh.RefreshMilestone(ev, true);
		Assert.Equal(coins + 500, sf.GetUserInfoService().GetCoinCount());
		Assert.True(sf.GetTaskService().GetTaskIsGetReward(70000));
		Assert.Equal("奔跑1000米", bar.transform.GetChild(2).GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheEventShopSellsItsPetForEventCoins()
	{
		ServiceFactory sf = Fresh.Save();
		while (sf.GetBadgeService().GetBadgeLevel() < 3) sf.GetBadgeService().UpdateToNextBadge();
		sf.GetUserInfoService().AddEventCoinCount(400);
		EventMarketBuy buy = Row<EventMarketBuy>("2");
		// The price label, as the shop page writes it from ExchangeList (p3: 300).
		GameObject label = new GameObject("price");
		label.transform.parent = buy.transform;
		label.AddComponent<UILabel>().text = "300";
		buy.SendMessage("ActualEventMarketBuy");
		Assert.Equal(100, sf.GetUserInfoService().GetEventCoinCount());
		Assert.True(sf.GetPetDataService().GetPet(3).owned);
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
