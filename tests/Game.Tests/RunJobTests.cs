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

	// A start-of-run offer of the run level's screens, shown as the count-down ends: its button
	// (child 0) is on when the tool is owned.
	static GameObject Offer(string name)
	{
		GameObject offer = GameObject.Find("PlayingUIPanel").transform.Find("startTools/offers/" + name).gameObject;
		offer.transform.parent.gameObject.SetActive(true);
		Engine.Step();
		Assert.True(offer.transform.GetChild(0).gameObject.activeSelf);
		return offer.transform.GetChild(0).gameObject;
	}

	[Fact]
	public void TheStartRushButtonSpendsADieRush()
	{
		Player player = Rig(typeof(ToolParticleActiveManager));
		IToolService tools = ServiceFactory.SharedFactory.GetToolService();
		tools.AddToolCount(TOOL_TYPE.DIE_RUSH, 1);
		UICamera.Notify(Offer("startRush"), "OnClick", null);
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
		UICamera.Notify(Offer("gradeUp"), "OnClick", null);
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
		GameObject page = GameObject.Find("PlayingUIPanel").transform.Find("pausePage").gameObject;
		GameObject button = GameObject.Find("PlayingUIPanel").transform.Find("hud/Button").gameObject;
		UICamera.Notify(button, "OnClick", null);
		Engine.Step();
		Assert.Equal(0f, Time.timeScale);
		Assert.True(player.isPause && page.transform.GetChild(0).gameObject.activeSelf);
		UICamera.Notify(page.transform.Find("page/resume").gameObject, "OnClick", null);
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
		// The win page (7) hides the lose page (8) beside it.
		GameObject panel = GameObject.Find("PlayingUIPanel");
		GameObject page = panel.transform.GetChild(7).gameObject;
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		int coins = user.GetCoinCount();
		player.coin = 40;
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.INGAME_CHALLENGE_PAGE_SHOW);
		Assert.Equal(coins + 40, user.GetCoinCount());
		Assert.False(player.isControl);
		Assert.True(page.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(panel.transform.GetChild(8).gameObject.activeSelf);
	}
}
