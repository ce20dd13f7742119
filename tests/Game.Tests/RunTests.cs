namespace GameTests;

using System;
using UnityEngine;
using Xunit;

public class RunTests
{
	// A bare rig: Momo > PlayerNoumenon (Player, its stats and a trigger body, the power-up scripts
	// asked for, and the children they reach by index), the run level's screens, with control given.
	internal static Player Rig(params Type[] tools)
	{
		Engine.Reset();
		Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "run-" + Guid.NewGuid().ToString("N"));
		GameObject momo = new GameObject("Momo");
		GameObject body = new GameObject("PlayerNoumenon");
		body.transform.parent = momo.transform;
		body.AddComponent<InGameStats>();
		body.AddComponent<BoxCollider>();
		body.AddComponent<Rigidbody>();
		for (int i = 0; i < 3; i++) HomeScene.Add("part" + i, body);
		// Child 3 holds the model, whose 0/0/2 is the effects anchor; child 4 the effects.
		GameObject avatar = HomeScene.Add("avatar", HomeScene.Add("role", HomeScene.Add("model", body)));
		for (int i = 0; i < 3; i++) HomeScene.Add("anchor" + i, avatar);
		HomeScene.Add("effects", body);
		HomeScene.Add("MagnetTrigger", body).AddComponent<BoxCollider>().enabled = false;
		RunScene.PlayingUI();
		Player player = body.AddComponent<Player>();
		player.roadFollower = body.AddComponent<RoadFollower>();
		player.roadFollower.enabled = false;
		foreach (Type t in tools) body.AddComponent(t);
		Engine.Run(2);
		player.isControl = true;
		return player;
	}

	class RebirthWatcher : MonoBehaviour
	{
		public int shown;
		void Start() { NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_REBIRTH_PAGE_SHOW); }
		void RebirthPageShow() { shown++; }
	}

	[Fact]
	public void AKeyAndASwipeChangeLane()
	{
		Player player = Rig();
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
		Player player = Rig();
		player.UpdateCoin();
		player.coinMultiplier = 2;
		player.UpdateCoin();
		Assert.Equal(3, player.coin);
		player.SetGetCoinInGame();
		Assert.Equal(3, ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion());
	}

	[Fact]
	public void ACrashWithoutShieldOpensTheRebirthPage()
	{
		Player player = Rig();
		RebirthWatcher watcher = new GameObject("watcher").AddComponent<RebirthWatcher>();
		GameObject obstacle = new GameObject("Obstacle");
		obstacle.AddComponent<BoxCollider>().isTrigger = true;
		Engine.Run(45);
		Assert.False(player.alive);
		Assert.Equal(1, watcher.shown);
		player.RelivePointRestart();
		Assert.True(player.alive && player.isControl);
	}

	[Fact]
	public void TheEndOfARunCreditsItsScoreAndCoins()
	{
		// The magnet manager: a daily task counts coins only under the magnet.
		Player player = Rig(typeof(MagnetManager));
		ServiceFactory.SharedFactory.GetGameModeService().SetCurrentGameMode(2);
		ServiceFactory.SharedFactory.GetTaskService().AddActiveTask(new System.Collections.Generic.List<int> { 2002 });
		player.UpdateCoin();
		player.UpdateCoin();
		player.score = 123.6f;
		player.ActualDie();
		Assert.True(player.isStop && !player.isControl);
		Assert.Equal(123, ServiceFactory.SharedFactory.GetUserInfoService().GetLatestScore());
		Assert.Equal(2, ServiceFactory.SharedFactory.GetUserInfoService().GetLastGameGainCion());
		// The coins feed the task "collect 500 coins" (2002).
		Assert.Equal(2, ServiceFactory.SharedFactory.GetTaskService().GetTaskProgressCurrentCount(2002));
	}

	[Fact]
	public void ARunMovesThePlayerAlongTheRoad()
	{
		Engine.Reset();
		Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "run-" + Guid.NewGuid().ToString("N"));
		// The run level's straight 100 m road along its local y, turned to run along world z.
		GameObject road = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PrimitiveObjects/road-vvv"));
		road.transform.rotation = Quaternion.Euler(90, 0, 0);
		Path path = road.GetComponentInChildren<Path>();
		GameObject momo = new GameObject("Momo");
		GameObject body = new GameObject("PlayerNoumenon");
		body.transform.parent = momo.transform;
		body.AddComponent<InGameStats>();
		Player player = body.AddComponent<Player>();
		body.AddComponent<LevelManager>();
		body.AddComponent<RoadSelector>();
		body.AddComponent<RoadManager>();
		body.AddComponent<FollowCamera>().targetObject = body;
		RoadFollower follower = body.AddComponent<RoadFollower>();
		follower.speed = follower.speedBackup = 25;
		player.roadFollower = follower;
		Engine.Run(2);
		follower.setPath(path);
		follower.setCurrentProportion(0);
		Engine.Run(30);
		Assert.InRange(momo.transform.position.z, 10f, 40f);
		Assert.True(player.score > 5, "score " + player.score);
	}

	[Fact]
	public void EachPickupTakesEffectAndEnds()
	{
		Player player = Rig(typeof(ToolParticleActiveManager), typeof(Shield), typeof(MagnetManager), typeof(DoubleCoinManager), typeof(Enlarge), typeof(SpeedManager));
		RoadFollower follower = player.roadFollower;
		follower.speed = follower.speedBackup = 25;
		player.GetComponent<MagnetManager>().OnMagnet();
		player.GetComponent<Shield>().OnShield();
		player.GetComponent<DoubleCoinManager>().OnDoubleCoin();
		player.GetComponent<Enlarge>().OnEnlarge();
		player.GetComponent<SpeedManager>().OnAccelerator();
		Engine.Step();
		Assert.True(player.magnetBuff && player.inShield && player.enlargeInvincible && player.isInvincible());
		Assert.True(GameObject.Find("MagnetTrigger").GetComponent<BoxCollider>().enabled);
		Assert.Equal(2, player.coinMultiplier);
		Assert.Equal(40f, follower.speed, 3);
		Engine.Run(30 * 60);
		Assert.False(player.magnetBuff || player.inShield || player.enlargeInvincible || player.isInvincible());
		Assert.False(GameObject.Find("MagnetTrigger").GetComponent<BoxCollider>().enabled);
		Assert.Equal(1, player.coinMultiplier);
		Assert.Equal(25f, follower.speed, 3);
	}

	[Fact]
	public void AnUnpaidRebirthOfferEndsTheRun()
	{
		Player player = Rig();
		// The rebirth page beside the HUD it hides, as the run level holds it.
		GameObject panel = GameObject.Find("PlayingUIPanel");
		GameObject hud = panel.transform.GetChild(1).gameObject;
		GameObject diamond = panel.transform.Find("RebirthPage/diamond").gameObject;
		player.score = 50;
		GameObject obstacle = new GameObject("Obstacle");
		obstacle.AddComponent<BoxCollider>().isTrigger = true;
		Engine.Run(45);
		Assert.True(diamond.activeSelf && !hud.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(player.isStop);
		Engine.Run(100);
		Assert.True(player.isStop && hud.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(50, ServiceFactory.SharedFactory.GetUserInfoService().GetLatestScore());
	}
}
