namespace GameTests;

using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// A test's clean start: a reset engine, an empty save folder and a new factory whose services read it.
static class Fresh
{
	public static ServiceFactory Save()
	{
		Engine.Reset();
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
		MyButton.isFreeze = false;
		UIPreloader.isLastChallenge = false;
		return Factory();
	}

	public static ServiceFactory Factory()
	{
		typeof(ServiceFactory).GetField("_sharedFactory", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		return ServiceFactory.SharedFactory;
	}

	// A click on an active object, as NGUI's UICamera delivers it, and the frame after it.
	public static GameObject Click(string path)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, "no active object at " + path);
		Click(go);
		return go;
	}

	public static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
		Engine.Step();
	}

	public static string Label(string path)
	{
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	// Frames 10 ms apart, so the game server's answers (on socket threads) come in, until done or after that many frames.
	public static void StepUntil(Func<bool> done, int frames)
	{
		for (int i = 0; i < frames && !done(); i++)
		{
			Engine.Step();
			System.Threading.Thread.Sleep(10);
		}
	}

	// 200 frames (or as many as asked) into a run, an obstacle where the player swims, and 400 frames for the run to end (no rebirth is paid).
	public static void Crash(int frames = 200)
	{
		Engine.Run(frames);
		GameObject obstacle = new GameObject("Obstacle");
		obstacle.AddComponent<BoxCollider>().isTrigger = true;
		obstacle.transform.position = Player.sharedPlayer().transform.position;
		Engine.Run(400);
	}

	// A clean save (past the first-run guide if asked) and the home level as the start puts it in.
	public static ServiceFactory Home(bool guideDone)
	{
		ServiceFactory sf = Save();
		if (guideDone) sf.GetGuideService().SetGuideIndex(-1);
		HomeScene.Build("UI_0320_Final");
		Engine.Run(5);
		return sf;
	}
}

// Test classes whose tests talk to a stand-in game server of their own, on a free loopback port.
public abstract class GameServerTests : IDisposable
{
	protected readonly GameServer server = new GameServer(0);

	protected GameServerTests()
	{
		server.Start();
		JFSocket.serverIp = "127.0.0.1";
		JFSocket.serverPort = server.Port;
	}

	public void Dispose()
	{
		server.Stop();
	}
}
