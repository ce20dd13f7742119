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
}
