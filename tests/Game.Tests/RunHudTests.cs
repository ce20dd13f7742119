namespace GameTests;

using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RunHudTests
{
	// A classic run (mode 2) in the run level as the start puts it in, on a clean save; the levels
	// it asks for are noted.
	static List<string> Level()
	{
		Fresh.Save().GetGameModeService().SetCurrentGameMode(2);
		// Past the guide: a clean save's first run is the tutorial.
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		List<string> loads = new List<string>();
		Engine.LevelLoader = loads.Add;
		RunScene.Build();
		return loads;
	}

	static string Label(string path)
	{
		return GameObject.Find("PlayingUIPanel").transform.Find(path).GetComponent<UILabel>().text;
	}

	static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
		Engine.Step();
	}

	[Fact]
	public void TheHudCountsTheRunsScoreCoinsAndMultiplier()
	{
		Level();
		Engine.Run(200);
		int first = int.Parse(Label("hud/score").Replace(",", ""));
		Engine.Run(100);
		int score = int.Parse(Label("hud/score").Replace(",", ""));
		Assert.True(first > 0 && score > first, first + " then " + score);
		Assert.Equal((int)Player.sharedPlayer().score, score);
		Assert.Equal("5", Label("hud/coin"));
		Assert.Equal("x1.0", Label("hud/multiplier"));
	}

	[Fact]
	public void ThePausePageResumesAndGoesBackToTheMenu()
	{
		List<string> loads = Level();
		Engine.Run(300);
		GameObject page = GameObject.Find("PlayingUIPanel").transform.Find("pausePage/page").gameObject;
		Click(GameObject.Find("PlayingUIPanel/hud/Button"));
		Assert.True(Player.sharedPlayer().isPause && page.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Click(page.transform.Find("resume").gameObject);
		Assert.False(page.activeSelf);
		Engine.Run(70);
		Assert.False(Player.sharedPlayer().isPause);
		Click(GameObject.Find("PlayingUIPanel/hud/Button"));
		Click(page.transform.Find("menu").gameObject);
		Engine.Run(5);
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("UI_0320_Final", loads);
	}

	[Fact]
	public void ACrashEndsTheRunOnTheResultsWithItsScoreAndCoins()
	{
		Level();
		Fresh.Crash();
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		Transform panel = GameObject.Find("ResultControl/ResultPage/upPanel").transform;
		Assert.True(Player.sharedPlayer().isStop);
		Assert.Equal(user.GetLatestScore().ToString(), panel.Find("score").GetComponent<UILabel>().text);
		Assert.Equal("得分:" + user.GetLatestScore(), panel.Find("count").GetComponent<UILabel>().text);
		Assert.Equal(user.GetLastGameGainCion().ToString(), panel.Find("coin").GetComponent<UILabel>().text);
		// The run's coins are saved once, whatever the team's size.
		Assert.True(user.GetLastGameGainCion() > 0);
		Assert.Equal(user.GetLastGameGainCion(), Fresh.Factory().GetUserInfoService().GetCoinCount());
	}

	// A crash in the run's first second: the results count its small score up and go on to the fireworks.
	[Fact]
	public void ASmallScoresResultsFinishCounting()
	{
		Level();
		Fresh.Crash(30);
		int score = ServiceFactory.SharedFactory.GetUserInfoService().GetLatestScore();
		Assert.True(score > 0 && score < 120, "score " + score);
		Assert.Equal(score.ToString(), GameObject.Find("ResultControl/ResultPage/upPanel/score").GetComponent<UILabel>().text);
		Assert.True(GameObject.Find("ResultControl/ResultPage/fireworks").transform.GetChild(0).gameObject.activeSelf);
	}

	// Two power-up timers stack 116 apart; when the upper one ends, the lower moves up into its slot.
	[Fact]
	public void APowerUpTimerMovesUpWhenTheOneAboveEnds()
	{
		Level();
		Engine.Run(10);
		Player player = Player.sharedPlayer();
		player.InvincibleStart(30);
		player.GetComponent<Shield>().OnShield();
		player.GetComponent<MagnetManager>().OnMagnet();
		// The timers are renamed by their order: the shield's and the magnet's are slots 3 and 2.
		Transform slots = GameObject.Find("PlayingUIPanel").transform.Find("toolTimer/slots");
		GameObject shield = slots.GetChild(3).gameObject;
		Transform magnet = slots.GetChild(2);
		Assert.Equal(393f - 116f, magnet.localPosition.y);
		for (int i = 0; i < 400 && shield.activeSelf; i++) Engine.Step();
		Assert.False(shield.activeSelf);
		Assert.True(magnet.gameObject.activeSelf);
		Assert.Equal(393f, magnet.localPosition.y);
	}

	[Fact]
	public void ThePausePageRestartsTheRun()
	{
		List<string> loads = Level();
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		Engine.Run(300);
		Click(GameObject.Find("PlayingUIPanel/hud/Button"));
		Click(GameObject.Find("PlayingUIPanel").transform.Find("pausePage/page/restart").gameObject);
		Engine.Run(30);
		Assert.Equal(new[] { "sceneRoadBlock_yu_0320" }, loads);
		// Out of the guide, a classic restart spends a stamina drop.
		Assert.Equal(4, ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount());
	}

	[Fact]
	public void ABadgeChallengeRunThatCrashesEndsOnItsLosePage()
	{
		Fresh.Save().GetGameModeService().SetCurrentGameMode(GameModeService.CHALLANGE_MODE);
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		RunScene.Build();
		Fresh.Crash();
		Assert.True(Player.sharedPlayer().isStop);
		Assert.True(GameObject.Find("PlayingUIPanel").transform.Find("challengeDefeat/page").gameObject.activeSelf);
		// The lose page credits the run's coins; the results stay shut.
		Assert.False(GameObject.Find("ResultControl").GetComponent<ResultControl>().enabled);
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		Assert.True(user.GetLastGameGainCion() > 0);
		Assert.Equal(user.GetLastGameGainCion(), user.GetCoinCount());
	}

	[Fact]
	public void TheOwnedStartToolsAreOfferedAfterTheCountDownAndTakeEffectOnAClick()
	{
		ServiceFactory sf = Fresh.Save();
		sf.GetGameModeService().SetCurrentGameMode(2);
		sf.GetGuideService().SetGuideIndex(-1);
		IToolService tools = sf.GetToolService();
		tools.AddToolCount(TOOL_TYPE.DIE_RUSH, 1);
		tools.AddToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP, 1);
		RunScene.Build();
		Engine.Run(200);
		Transform offers = GameObject.Find("PlayingUIPanel").transform.Find("startTools/offers");
		Assert.True(offers.Find("startRush/button").gameObject.activeInHierarchy && offers.Find("gradeUp/button").gameObject.activeInHierarchy);
		Click(offers.Find("startRush/button").gameObject);
		Click(offers.Find("gradeUp/button").gameObject);
		Engine.Run(10);
		Assert.True(Player.sharedPlayer().isInvincible());
		Assert.Equal("x2.0", Label("hud/multiplier"));
		Assert.Equal(0, tools.GetToolCount(TOOL_TYPE.DIE_RUSH) + tools.GetToolCount(TOOL_TYPE.SCORE_MULTIPLIER_UP));
	}
}
