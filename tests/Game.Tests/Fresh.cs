namespace GameTests;

using System;
using System.IO;
using System.Reflection;
using UnityEngine;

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

	// A page prefab stand-in: every node has `width` children down to `depth`, each with a label.
	public static GameObject Tree(string name, GameObject parent, int width, int depth)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.AddComponent<UILabel>();
		for (int i = 0; depth > 0 && i < width; i++) Tree(i.ToString(), go, width, depth - 1);
		return go;
	}
}
