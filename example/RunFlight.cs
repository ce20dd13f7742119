// The run level's objects that the flight, whale, boss and relay pieces find: the main camera's
// animation (the boss's entrance and exit play on it) and the relay's effects, found by name.
using UnityEngine;

public static class RunFlight
{
	public static void Build()
	{
		Camera.main.gameObject.AddComponent<Animation>();
		// The relay's burst (child 0, replayed on each relay), its multiplier banner (child 0, its
		// label at 0/0/0/0) and the multiplier's animation.
		HomeScene.Add("effect", new GameObject("paishoujieli_container"));
		GameObject bomb = HomeScene.Add("bomb", new GameObject("paishoubomb_controller"));
		HomeScene.Add("label", HomeScene.Add("multiplier", HomeScene.Add("banner", HomeScene.Add("panel", bomb)))).AddComponent<UILabel>();
		new GameObject("beishu_ui").AddComponent<Animation>();
	}
}
