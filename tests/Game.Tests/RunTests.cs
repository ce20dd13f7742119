namespace GameTests;

using System;
using UnityEngine;
using Xunit;

public class RunTests
{
	// A run (past the guides) entered from the home level, both built as the start's level loader
	// builds them, on a save set up by `save`; returned once the count-down has given control.
	internal static Player Run(int mode, Action<ServiceFactory> save = null)
	{
		ServiceFactory sf = Fresh.Save();
		sf.GetGuideService().SetGuideIndex(-1);
		if (save != null) save(sf);
		Engine.LevelLoader = level =>
		{
			HomeScene.Build(level);
			if (level == "sceneRoadBlock_yu_0320") RunScene.Build();
		};
		Application.LoadLevel("UI_0320_Final");
		Engine.Run(5);
		sf.GetGameModeService().SetCurrentGameMode(mode);
		Application.LoadLevel("sceneRoadBlock_yu_0320");
		Engine.Run(2);
		Engine.LevelLoader = null;
		Player player = Player.sharedPlayer();
		for (int i = 0; i < 300 && !player.isControl; i++) Engine.Step();
		Assert.True(player.isControl);
		return player;
	}

	// One of the run's prefabs put where the player swims (a pickup or an obstacle in its way).
	internal static GameObject Place(string prefab, Player player)
	{
		GameObject o = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PrimitiveObjects/" + prefab));
		o.name = prefab;
		o.transform.position = player.transform.position;
		return o;
	}

	internal static void Click(string path)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no active object at " + path);
		UICamera.Notify(go, "OnClick", null);
		Engine.Step();
	}

	const string Panel = "PlayingUI/Camera/PlayingUIPanel/";

	[Fact]
	public void AKeyAndASwipeChangeLane()
	{
		Player player = Run(GameModeService.NORMAL_MODE);
		Input.SetKeyDown(KeyCode.RightArrow);
		Engine.Run(15);
		Assert.Equal(LeftRightStatus.RIGHT, player.leftRightStatus);
		Assert.Equal(Player.WIDTH_RIGHT, player.transform.localPosition.x, 3);
		Input.SetTouches(new Touch { fingerId = 1, position = new Vector2(300, 200), phase = TouchPhase.Began });
		Engine.Step();
		Input.SetTouches(new Touch { fingerId = 1, position = new Vector2(200, 205), deltaPosition = new Vector2(-100, 5), phase = TouchPhase.Moved });
		Engine.Run(15);
		Assert.Equal(LeftRightStatus.MIDDLE, player.leftRightStatus);
		Assert.Equal(0f, player.transform.localPosition.x, 3);
	}

	[Fact]
	public void CoinsCountDoubledUnderDoubleCoin()
	{
		Player player = Run(GameModeService.NORMAL_MODE);
		Place("DoubleCoin", player);
		Engine.Step();
		int coins = player.coin;
		Place("Coin", player);
		Engine.Step();
		Assert.Equal(coins + 2, player.coin);
	}

	[Fact]
	public void ARunsCoinsFeedTheCoinTaskWhenItEnds()
	{
		// Task 2002: collect 500 coins. Daily task 1002 (1000 coins), one coin short and counted first,
		// completes on the first coin while the day's other tasks are unfinished; 2002 still counts it.
		Player player = Run(GameModeService.NORMAL_MODE, sf =>
		{
			sf.GetTaskService().SetTaskProgressCurrentCount(1002, 999);
			sf.GetTaskService().AddActiveTask(new System.Collections.Generic.List<int> { 1002, 2002 });
		});
		ITaskService tasks = ServiceFactory.SharedFactory.GetTaskService();
		Place("Obstacle", player);
		Engine.Run(400);
		Assert.True(player.isStop);
		int coins = ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion();
		Assert.True(coins > 0);
		Assert.Equal(coins, tasks.GetTaskProgressCurrentCount(2002));
		Assert.True(tasks.GetTaskIsComplete(1002));
	}

	[Fact]
	public void TheEnlargeAndAcceleratorPickupsTakeEffectAndEnd()
	{
		Player player = Run(GameModeService.NORMAL_MODE);
		RoadFollower follower = player.roadFollower;
		Place("Enlarge", player);
		Place("Accelerator", player);
		Engine.Step();
		Assert.True(player.enlargeInvincible && player.isInvincible());
		Assert.True(follower.speed > follower.speedBackup);
		// The boost lasts 3 s; the giant the tool's duration, then 3 s of invincibility.
		Engine.Run(4 * 30);
		Assert.Equal(follower.speedBackup, follower.speed, 3);
		Assert.True(player.enlargeInvincible);
		// (The level's own pieces may make the player invincible again afterwards.)
		int left = (int)(ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE) * 30);
		while (left-- > 0 && player.enlargeInvincible) Engine.Step();
		Assert.True(player.alive);
		Assert.False(player.enlargeInvincible);
	}

	[Fact]
	public void ACrashOffersTheOwnedLifeRelayWhoseButtonRevivesThePlayer()
	{
		Player player = Run(GameModeService.NORMAL_MODE);
		IToolService tools = ServiceFactory.SharedFactory.GetToolService();
		tools.AddToolCount(TOOL_TYPE.LIFE_RELAY, 1);
		Place("Obstacle", player);
		Engine.Run(45);
		Assert.False(player.alive);
		Click(Panel + "RebirthPage/normal/toolRebirth");
		Assert.True(player.alive && player.isControl);
		Assert.Equal(0, tools.GetToolCount(TOOL_TYPE.LIFE_RELAY));
		Assert.Null(GameObject.Find(Panel + "RebirthPage/normal"));
		Engine.Run(100);
		Assert.False(player.isStop);
	}

	[Fact]
	public void AnUnpaidRebirthOfferEndsTheRun()
	{
		Player player = Run(GameModeService.NORMAL_MODE);
		Engine.Run(30);
		Place("Obstacle", player);
		Engine.Run(45);
		// The diamond offer covers the HUD.
		Assert.Equal("30", GameObject.Find(Panel + "RebirthPage/diamond/button/price/label").GetComponent<UILabel>().text);
		Assert.Null(GameObject.Find(Panel + "hud/score"));
		Click(Panel + "RebirthPage/diamond/button");
		// The billing answers unpaid: the game goes on and the offer runs out.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(player.isStop);
		Engine.Run(100);
		Assert.True(player.isStop && !player.alive);
		Assert.NotNull(GameObject.Find(Panel + "hud/score"));
		Assert.Equal((int)player.score, ServiceFactory.SharedFactory.GetUserInfoService().GetLatestScore());
	}
}
