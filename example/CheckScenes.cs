// The project's check scripts that need objects around them: what the check's own scene held beside the
// object carrying it (objects its code finds by name, its inspector fields), and the levels it loads by name.
using UnityEngine;

public static class CheckScenes
{
	// After `add <script>` made the check's object, before its Start.
	public static void Around(Component check)
	{
		if (check is AsyncTest)
		{
			// The spinner it turns, and the UI root whose child 0 takes the additively loaded page.
			new GameObject("Spinner");
			HomeScene.Add("Panel", new GameObject("MainUIRoot"));
		}
		TestDownLoad download = check as TestDownLoad;
		if (download != null) download.teture = new GameObject("Texture").AddComponent<UITexture>();
	}

	// AsyncTest's additive level: the page it moves, whose loading blocks the main thread.
	public static void Build(string level)
	{
		if (level == "TestAdditiveLoad") HomeScene.Add("HomePageTest", null, typeof(AsynTestLoadedObject));
	}
}
