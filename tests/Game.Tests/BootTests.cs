/*
 * Runs three engine frames with a GameSceneLoader object in the scene, then checks that it asked
 * the level loader for the master scene exactly once and that the object itself is destroyed.
 */
namespace GameTests;

using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void TheFirstSceneLoadsTheMasterScene()
	{
		Engine.Reset();
		List<string> loaded = new List<string>();
		Engine.LevelLoader = loaded.Add;
		GameObject loader = new GameObject("GameSceneLoader");
		loader.AddComponent<GameSceneLoader>();
		Engine.Run(3);
		Assert.Equal(new[] { "sceneGameMaster" }, loaded);
		Assert.True(loader == null);
	}
}
