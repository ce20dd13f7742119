// The run level's patterns: one scene object a level of level_details, named after it, whose children
// (named after the pool prefabs in Resources/PrimitiveObjects) ObstacleManager lays along the road in
// the order of its ObstacleSorter. Each level carries a row of coins in the middle lane, an obstacle
// in the right one, and its pick-ups or set pieces; the two levels of a level group carry the same
// ones, so a run meets each in its first round of the map.
using System.Collections.Generic;
using UnityEngine;

public static class RunPatterns
{
	// A level's pieces: pool name, lane offset x, height y, distance z along the pattern.
	static readonly Dictionary<string, object[][]> pieces = new Dictionary<string, object[][]>
	{
		{ "lv_001", new[] { P("Magnet", 0, -1, 10), P("DoubleCoin", 0, -1, 50) } },
		{ "lv_002", RunSetPieces.Easy(P("Shield", 0, -1, 10), P("SkipStart", 0, -1, 50)) },
		{ "lv_003", RunSetPieces.Easy(P("Shield", 0, -1, 10), P("SkipStart", 0, -1, 50)) },
		{ "lv_004", RunSetPieces.Normal(P("Accelerator", 0, -1, 50)) },
		{ "lv_005", RunSetPieces.Normal(P("Accelerator", 0, -1, 50)) },
		{ "lv_set_001", RunSetPieces.Turns },
		{ "lv_set_002", RunSetPieces.Hazards },
		{ "lv_set_003", RunSetPieces.Side },
		{ "lv_006", new[] { P("MemberSwitcher", 0, -1, 10), P("RelivePoint", 0, -1, 50) } },
		{ "lv_007", new[] { P("MemberSwitcher", 0, -1, 10), P("RelivePoint", 0, -1, 50) } },
		{ "lv_008", new[] { P("Enlarge", 0, -1, 10), P("ObstacleSmash", Player.WIDTH_LEFT, -1, 55), P("TunnelSideGameStarter", 0, -1, 90), P("TunnelSideGameEnd", 0, -1, 200), P("FogRecover", 0, -1, 205), P("GameGuideAlleyStarter_L", 0, -1, 215), P("road-xiang-start-1", 0, -1, 230) } },
		{ "lv_alley_001", new[] { P("GameGuideSucceedInAlley", 0, -1, 20), P("XiangEnd", 0, -1, 250) } },
		{ "lv_tutorial_1", new[] { P("EnablePlayerControl", 0, -1, 130), P("GameGuideStart", 0, -1, 135), P("GameIntroLeft", 0, -1, 145), P("GameIntroStopTrigger", 0, -1, 150), P("GameIntroRight", 0, -1, 200), P("GameIntroStopTrigger", 0, -1, 206), P("GameGuideSucceed", 0, -1, 220) } },
		{ "lv_guide_001", new[] { P("GameGuideStart", 0, -1, 10), P("GameIntroUp", 0, -1, 40), P("GameIntroStopTrigger", 0, -1, 46), P("GameGuideSucceed", 0, -1, 100), P("GameGuideEnd", 0, -1, 300), P("GameReturnUITrigger", 0, -1, 320) } },
		{ "lv_guide_002", new[] { P("GameGuideStart", 0, -1, 10), P("GameIntroDown", 0, -1, 40), P("GameIntroStopTrigger", 0, -1, 46), P("GameGuideSucceed", 0, -1, 100), P("GameGuideEnd", 0, -1, 300), P("GameReturnUITrigger", 0, -1, 320) } },
		{ "lv_fly_001", new[] { P("Flightstarter", 0, -1, 50), P("FlyEnergy", 0, 7, 80), P("GameGuideSucceedInFly", 0, 7, 100), P("FlyEnergy", 0, 7, 110), P("TopKeeperSaver", 0, 7, 120), P("FlightEnd", 0, 7, 130), P("Whale", 0, -1, 170) } },
		// lv_fly_002 follows lv_fly_001's closing whale, so its pieces start past the whale's throw; its two
		// roads (level_details) are shorter than its pattern, so a pass of the level lays the boss once.
		{ "lv_fly_002", new[] { P("BossStarter", 0, -1, 50), P("BossAttacker", 0, -1, 70), P("BossAttacker", 0, -1, 90), P("BossAttacker", 0, -1, 110),
			P("BossAttacker", 0, -1, 130), P("BossAttacker", 0, -1, 150), P("BossAttacker", 0, -1, 170), P("BossAttacker", 0, -1, 190), P("BossAttacker", 0, -1, 210),
			P("BossSkill", 0, -1, 230), P("MemberSwitcher", 0, -1, 250), P("RelivePoint", 0, -1, 260) } },
	};

	internal static object[] P(string name, float x, float y, float z)
	{
		return new object[] { name, x, y, z };
	}

	public static void Build()
	{
		foreach (string line in ((TextAsset)Resources.Load("level_details", typeof(TextAsset))).text.Split('\n'))
		{
			if (line.Trim() == "") continue;
			string level = line.Split(' ')[0];
			GameObject pattern = new GameObject(level);
			List<float> z = new List<float>();
			for (int i = 0; i < 5; i++) Put(pattern, "Coin", 0, -1, 20 + i * 5, z);
			Put(pattern, "Obstacle", Player.WIDTH_RIGHT, -1, 70, z);
			object[][] extra;
			if (pieces.TryGetValue(level, out extra))
				foreach (object[] p in extra) Put(pattern, (string)p[0], (float)p[1], (float)p[2], (float)p[3], z);
			// The sorter's order: the children by their distance along the pattern.
			int[] order = new int[z.Count];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			System.Array.Sort(order, (a, b) => z[a].CompareTo(z[b]));
			pattern.AddComponent<ObstacleSorter>().childIndices = order;
		}
	}

	static void Put(GameObject pattern, string name, float x, float y, float z, List<float> zs)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = pattern.transform;
		o.transform.localPosition = new Vector3(x, y, z);
		zs.Add(z);
	}
}
