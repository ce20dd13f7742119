namespace GameTests;

using UnityEngine;
using Xunit;

// The start's part for the project's check scripts (`add <script>`): the objects and level a check's own
// scene held around it.
public class CheckScriptTests
{
	[Fact]
	public void AsyncTestLoadsItsAdditiveLevelAndMovesThePageUnderTheUiRoot()
	{
		Fresh.Save();
		Engine.LevelLoader = CheckScenes.Build;
		CheckScenes.Around(new GameObject("AsyncTest").AddComponent<AsyncTest>());
		Engine.Step();
		GUI.Click("load");
		Engine.Run(5);
		Engine.LevelLoader = null;
		Transform page = GameObject.Find("MainUIRoot").transform.GetChild(0).Find("HomePageTest");
		Assert.NotNull(page);
		Assert.NotNull(page.GetComponent<AsynTestLoadedObject>());
		Assert.NotNull(GameObject.Find("AsyncTest"));
	}
}
