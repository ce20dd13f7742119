// The run level's course pieces that are not pooled: the tunnel's camera manager on the player
// (TunnelSideGameStarter/End reach it with GetComponent on the player) and the swipe hints of the
// tutorial (IntroPageController: children left, right, up, down, shown by GameIntroStartTrigger's
// notifications and hidden when the player swipes).
using UnityEngine;

public static class RunCourse
{
	public static void Build()
	{
		GameObject.Find("PlayerNoumenon").AddComponent<TunnelSideGameManager>();
		GameObject intro = HomeScene.Add("IntroPage", GameObject.Find("PopUpUIRoot").transform.GetChild(0).GetChild(0).gameObject);
		foreach (string n in new[] { "left", "right", "up", "down" })
			HomeScene.Add(n, intro).SetActive(false);
		intro.AddComponent<IntroPageController>();
	}
}
