namespace GameTests;

using System;
using UnityEngine;
using Xunit;

public class RunJobTests
{
	// A fresh factory over RunTests' bare player rig, so the services read an empty save.
	static Player Rig(params Type[] tools)
	{
		Fresh.Factory();
		Player player = RunTests.Rig(tools);
		player.roadFollower.speed = player.roadFollower.speedBackup = 25;
		return player;
	}

	// A trigger where the player swims, carrying the pickup script T.
	static T Pickup<T>(Player player) where T : Component
	{
		GameObject o = new GameObject("pickup");
		o.transform.position = player.transform.position;
		o.AddComponent<BoxCollider>().isTrigger = true;
		return o.AddComponent<T>();
	}

	// A start-of-run button: its child 0 holds the countdown bar at 0/0/0/0.
	static T StartButton<T>() where T : Component
	{
		GameObject button = HomeScene.Add("button", new GameObject("startTools"));
		HomeScene.Add("fill", HomeScene.Add("bg", HomeScene.Add("bar", HomeScene.Add("content", button)))).AddComponent<UISprite>();
		T t = button.AddComponent<T>();
		Engine.Step();
		Assert.True(button.transform.GetChild(0).gameObject.activeSelf);
		return t;
	}

	[Fact]
	public void TheStartRushButtonSpendsADieRush()
	{
		Player player = Rig(typeof(ToolParticleActiveManager));
		IToolService tools = ServiceFactory.SharedFactory.GetToolService();
		tools.AddToolCount(TOOL_TYPE.DIE_RUSH, 1);
		StartButton<StartRushController>().StartRushToGo();
		Engine.Step();
		Assert.True(player.isInvincible());
		Assert.Equal(50f, player.roadFollower.speed, 3);
		Assert.Equal(0, tools.GetToolCount(TOOL_TYPE.DIE_RUSH));
	}

	[Fact]
	public void TheGradeUpButtonRaisesTheMultiplierOnce()
	{
		Player player = Rig();
		IToolService tools = ServiceFactory.SharedFactory.GetToolService();
		tools.AddToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP, 1);
		float before = player.currentScoreMultiplier;
		StartButton<GradeUpControl>().GradeUpToGo();
		Engine.Run(5);
		Assert.Equal(before + 1f, player.currentScoreMultiplier, 3);
		Assert.Equal(0, tools.GetToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP));
	}

	[Fact]
	public void AFlightStartsTakesEnergyAndEnds()
	{
		Player player = Rig(typeof(ToolParticleActiveManager), typeof(FlightStatus));
		// The prefab's Awake finds its FlightStatus; the rig adds it after.
		player.flightStatus = player.GetComponent<FlightStatus>();
		// Past the guides (index -1); the starter hides itself during one.
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		Flightstarter starter = Pickup<Flightstarter>(player);
		Engine.Run(3);
		Assert.True(player.isFlight, "starter active " + starter.gameObject.activeSelf + " y " + player.transform.localPosition.y);
		Assert.False(starter.gameObject.activeSelf);
		Engine.Run(150);
		float low = player.flightStatus.GetFlightEnergy();
		Assert.InRange(low, 0.3f, 0.8f);
		Assert.True(player.transform.localPosition.y > 5);
		Pickup<FlyEnergy>(player);
		Engine.Run(2);
		Assert.True(player.flightStatus.GetFlightEnergy() > low + 0.15f);
		Pickup<FlightEnd>(player);
		Engine.Run(2);
		Assert.False(player.isFlight);
		Engine.Run(90);
		Assert.Equal(player.getHeightAboveWaypoint(), player.transform.localPosition.y, 2);
	}

	[Fact]
	public void PauseStopsThePlayerAndResumeRestartsItAfterTheCountdown()
	{
		Player player = Rig();
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		HomeScene.Add("preloader", HomeScene.Add("b", HomeScene.Add("a", new GameObject("PopUpUIRoot"))));
		GameObject page = new GameObject("PausePage");
		HomeScene.Add("content", page).SetActive(false);
		page.AddComponent<PausePageController>();
		GameObject button = new GameObject("pause");
		button.AddComponent<BoxCollider>();
		button.AddComponent<UIPause>();
		Engine.Step();
		button.SendMessage("TogglePause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(player.isPause && page.transform.GetChild(0).gameObject.activeSelf);
		button.SendMessage("TogglePause");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(page.transform.GetChild(0).gameObject.activeSelf);
		Engine.Run(30);
		Assert.True(player.isPause);
		Engine.Run(40);
		Assert.False(player.isPause);
	}

	[Fact]
	public void ABadgeChallengeWinCreditsTheRunsCoins()
	{
		Player player = Rig();
		// PlayingUI/Camera/hud holds the HUD pieces the page checks by index (7 and 8).
		GameObject hud = GameObject.Find("hud");
		for (int i = 0; i < 9; i++) HomeScene.Add("item" + i, hud);
		HomeScene.Add("shown", hud.transform.GetChild(7).gameObject);
		GameObject page = new GameObject("ChallengeSucceed");
		HomeScene.Add("content", page).SetActive(false);
		page.AddComponent<InGameChallengeSucceedController>();
		Engine.Step();
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		int coins = user.GetCoinCount();
		player.coin = 40;
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.INGAME_CHALLENGE_PAGE_SHOW);
		Assert.Equal(coins + 40, user.GetCoinCount());
		Assert.False(player.isControl);
		Assert.True(page.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(hud.transform.GetChild(8).gameObject.activeSelf);
	}
}
