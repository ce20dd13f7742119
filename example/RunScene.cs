// The run level (sceneRoadBlock_yu_0320): puts in the objects that the run's code finds by name or
// needs to exist and never creates itself, as the level would hold them.
using UnityEngine;

public static class RunScene
{
	// Roads the level lists name, as the road prefabs are: a straight piece with a path mesh.
	static readonly string[] roads = { "road-vvv", "road-seaaaa", "road-sea-start", "road-curve-left-long",
		"road-curve-right-long", "road-split", "road-split-right", "road-kaikuodongxue", "road-kaikuodongxue-exit",
		"road-cave-start", "road-cave", "road-cave-end-short", "road-xiang-left", "road-xiang-exit-left" };

	public static void Build()
	{
		// The pool clones the road prefabs (blank placeholders); the least a road needs is filled in:
		// its parts are loaded placeholders too, so they stay out of the scene like the prefab.
		foreach (string r in roads) Road((GameObject)Resources.Load("PrimitiveObjects/" + r), "PrimitiveObjects/" + r + "/");

		// The coin effect prefab: its first child holds the particles that ObjectPreloader warms up.
		Resources.Load<ParticleSystem>("PrimitiveObjects/coinEffect/particles").transform.parent =
			((GameObject)Resources.Load("PrimitiveObjects/coinEffect")).transform;

		// The pool prefabs the patterns name: a coin (its model, double-coin mark and effect at
		// children 0..2) and an obstacle, each a trigger.
		GameObject coin = (GameObject)Resources.Load("PrimitiveObjects/Coin");
		if (coin.GetComponent<Coin>() == null)
		{
			foreach (string n in new[] { "model", "double", "effect" }) Part(coin, n, "PrimitiveObjects/Coin/");
			coin.AddComponent<BoxCollider>().isTrigger = true;
			coin.AddComponent<Magnet>();
			coin.AddComponent<Coin>();
			BoxCollider block = ((GameObject)Resources.Load("PrimitiveObjects/Obstacle")).AddComponent<BoxCollider>();
			block.isTrigger = true;
			block.size = new Vector3(2, 3, 1);
		}

		// The obstacle managers, off until the warm-up (under Container) or a split road (under
		// roadblockSelector) turns them on, and one pattern a level (named after it): a row of
		// coins in the middle lane, then an obstacle in the right one.
		foreach (string n in new[] { "Container", "roadblockSelector" })
		{
			GameObject manager = Child(new GameObject(n), "roadblock");
			manager.SetActive(false);
			manager.AddComponent<RoadBlockSelector>();
			manager.AddComponent<ObstacleManager>();
		}
		RunPatterns.Build();

		GameObject cameraRig = new GameObject("CameraRig");
		GameObject cam = Child(cameraRig, "Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cameraRig.AddComponent<Animation>();

		// Momo: the object carried along the road; its children 3 and 4 are the follower triggers.
		GameObject momo = new GameObject("Momo");
		GameObject body = Child(momo, "PlayerNoumenon");
		for (int i = 1; i < 5; i++) Child(momo, "follower" + i);
		Child(Child(momo, "Boss"), "boss");
		Child(Child(Child(momo, "fish-far"), "far"), "light").AddComponent<ParticleSystem>();
		// The player's children: 3 holds the model (3/0/0/2 the effects anchor), 4 the effects.
		for (int i = 0; i < 3; i++) Child(body, "part" + i);
		GameObject model = Child(body, "model");
		model.AddComponent<Animation>();
		GameObject role = Child(Child(model, "role"), "avatar");
		for (int i = 0; i < 3; i++) Child(role, "anchor" + i);
		Child(model, "tailContainer");
		Child(body, "effects");
		GameObject magnet = Child(body, "MagnetTrigger");
		magnet.AddComponent<BoxCollider>().isTrigger = true;
		magnet.GetComponent<BoxCollider>().enabled = false;
		body.AddComponent<BoxCollider>();
		body.AddComponent<Rigidbody>();
		body.AddComponent<InGameStats>();
		// Player first: the power-up scripts reach it from their Awake.
		Player player = body.AddComponent<Player>();
		body.AddComponent<LevelManager>();
		body.AddComponent<RoadSelector>();
		body.AddComponent<RoadManager>();
		body.AddComponent<PatternManager>();
		FollowCamera follow = body.AddComponent<FollowCamera>();
		follow.targetObject = body;
		body.AddComponent<TurningCamera>();
		RoadFollower follower = body.AddComponent<RoadFollower>();
		follower.speed = follower.speedBackup = 25;
		foreach (System.Type t in new[] { typeof(ToolParticleActiveManager), typeof(Shield), typeof(MagnetManager),
			typeof(DoubleCoinManager), typeof(Enlarge), typeof(SpeedManager), typeof(FlightStatus), typeof(Skip),
			typeof(ObstacleFlyaway), typeof(TailPositionFix), typeof(PetPositionFix), typeof(ElfPositionFix) })
			body.AddComponent(t);
		player.roadFollower = follower;

		// The first road, enabled by ObjectPreloader when the warm-up is done.
		GameObject first = Road(new GameObject("road-vvv"), null);
		// Road models run along their local y (RoadConnector turns each next road's up to the path).
		first.transform.rotation = Quaternion.Euler(90, 0, 0);
		first.AddComponent<FirstRoadBootstrap>().enabled = false;

		// The UI roots the run's scripts walk by child index.
		GameObject playingUI = new GameObject("PlayingUI");
		GameObject panel = Child(Child(playingUI, "Camera"), "PlayingUIPanel");
		for (int i = 0; i < 9; i++) Child(panel, "item" + i).SetActive(i < 7);
		Child(panel.transform.GetChild(0).gameObject, "hud").SetActive(false);
		RebirthPage(panel);
		Child(new GameObject("SkipScoreAnchor"), "label").AddComponent<UILabel>();
		GameObject popUp = new GameObject("PopUpUIRoot");
		GameObject anchor = Child(Child(popUp, "Camera"), "Anchor");
		Child(anchor, "Preloader").SetActive(false);
		// The opening: a cover until the warm-up is done, then the count-down hands over control.
		Child(anchor, "LoadingCover");
		GameObject countDown = Child(anchor, "StartGameCountDown");
		Child(countDown, "readyGo");
		countDown.AddComponent<UIStartGameCountDown>();
		GameObject result = new GameObject("ResultControl");
		ResultPage(Child(result, "ResultPage"));
		result.AddComponent<ResultControl>().enabled = false;
		new GameObject("ObjectPreloader").AddComponent<ObjectPreloader>();
	}

	// The rebirth page, put in the panel whose second child holds the HUD it hides (pause, score,
	// rank, coin, multiplier): child 0 the item offers (each with its bar), child 1 the diamond offer
	// (the ring, and the price label at 1/0/0).
	public static void RebirthPage(GameObject panel)
	{
		GameObject hud = panel.transform.GetChild(1).gameObject;
		foreach (string n in new[] { "pause", "score", "rank", "coin", "beiShou" }) Child(hud, n);
		GameObject page = Child(panel, "RebirthPage");
		GameObject offers = Child(page, "normal");
		Child(Child(offers, "toolRebirth"), "bar").AddComponent<UISprite>();
		Child(Child(offers, "toolDierush"), "bar").AddComponent<UISprite>();
		GameObject diamond = Child(page, "diamond");
		GameObject ring = Child(diamond, "ring");
		ring.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		ring.AddComponent<IconCutOffBlendModifier>();
		Child(Child(Child(diamond, "button"), "price"), "label").AddComponent<UILabel>();
		offers.SetActive(false);
		diamond.SetActive(false);
		page.AddComponent<RebirthPageController>();
	}

	// The results page: 0 the three model slots, 1 the panel (score, coin with its icon and mode,
	// reward, record mark, record effect), 2 a card info a slot (0 the bar at 0 and level at 1/0,
	// up to 7; 1 the name; 2 the level and exp labels), 3 the fireworks, 4 the team marks, 5..7 the
	// home, again and skip buttons. Also the prefabs it loads: the retry page (buttons at 1 and 2)
	// and the models of every character.
	static void ResultPage(GameObject page)
	{
		GameObject slots = Child(page, "players");
		GameObject panel = Child(page, "upPanel");
		GameObject info = Child(page, "info");
		for (int i = 0; i < 3; i++)
		{
			Child(slots, "slot" + i);
			GameObject card = Child(info, "card" + i);
			GameObject bar = Child(card, "bar");
			Child(bar, "exp").AddComponent<UI2DSprite>();
			Child(Child(bar, "level"), "label").AddComponent<UILabel>();
			for (int j = 2; j < 8; j++) Child(bar, "mark" + j);
			Child(card, "name").AddComponent<UILabel>();
			GameObject labels = Child(card, "labels");
			for (int j = 0; j < 4; j++) Child(labels, "label" + j).AddComponent<UILabel>();
		}
		Child(panel, "score").AddComponent<UILabel>();
		GameObject coin = Child(panel, "coin");
		coin.AddComponent<UILabel>();
		Child(coin, "icon").AddComponent<tk2dSprite>();
		Child(coin, "mode").AddComponent<UILabel>();
		Child(panel, "reward").AddComponent<UILabel>();
		Child(panel, "record");
		Child(panel, "recordEffect").SetActive(false);
		Child(Child(page, "fireworks"), "fireworks").SetActive(false);
		GameObject team = Child(page, "team");
		Child(team, "two").SetActive(false);
		Child(team, "three").SetActive(false);
		foreach (string n in new[] { "homeButton", "againButton", "skipButton" })
		{
			MyButton button = Child(page, n).AddComponent<MyButton>();
			button.target = page.transform.parent.gameObject;
			button.onClickName = n == "homeButton" ? "ResultGoToHome" : n == "skipButton" ? "Finish" : null;
		}
		GameObject retry = (GameObject)Resources.Load("PagePrefab/ConnectTimeOutpageController");
		if (retry.transform.childCount > 0) return;
		foreach (string n in new[] { "label", "retry", "cancel" })
		{
			GameObject part = Part(retry, n, "PagePrefab/ConnectTimeOutpageController/");
			if (n != "label") part.AddComponent<MyButton>();
		}
		LitJson.JsonData players = PlayerDataProvider.getPlayers();
		for (int id = 0; id < players.Count; id++)
		{
			if (players[id] == null) continue;
			Part((GameObject)Resources.Load("UI/Homepage/" + players[id]["3dmodel"]), "model", "UI/Homepage/model" + id + "/");
			string path = "PrimitiveObjects/InGameCharacters/character" + id;
			GameObject cha = (GameObject)Resources.Load(path);
			Part(cha, "effect", path + "/");
			Part(Part(Part(Part(cha, "body", path + "/"), "root", path + "/body/"), "mesh", path + "/body/root/"), "bone", path + "/body/root/mesh/");
			Part(cha.transform.GetChild(1).GetChild(0).GetChild(0).gameObject, "face", path + "/body/root/mesh/");
			Part(cha, "shadow", path + "/");
		}
	}

	static GameObject Child(GameObject parent, string name)
	{
		return HomeScene.Add(name, parent);
	}

	static GameObject Part(GameObject road, string name, string asset)
	{
		if (asset == null) return Child(road, name);
		GameObject o = (GameObject)Resources.Load(asset + name);
		o.transform.parent = road.transform;
		return o;
	}

	// A road: child 0 holds the Path (a straight 100 m mesh along local y, vertex pairs, one point a pair) and
	// RoadTrigger at its start.
	public static GameObject Road(GameObject road, string asset)
	{
		if (road.transform.childCount > 0) return road;
		GameObject pathObj = Part(road, "path", asset);
		Mesh mesh = new Mesh();
		// A strip: even vertices on the line, roadWidth left of the road's origin (where RoadConnector
		// puts the next road), odd ones 1 m to the right; indices 0..2 of a path read vertices 3, 1
		// and 4, so those two sit on the line too.
		float x = -RoadFollower.roadWidth;
		Vector3[] v = new Vector3[42];
		int[] tri = new int[63];
		for (int i = 0; i < 21; i++)
		{
			v[i * 2] = new Vector3(x, i * 5f, 0);
			v[i * 2 + 1] = new Vector3(x + 1, i * 5f, 0);
		}
		v[3] = new Vector3(x, 0, 0); v[1] = new Vector3(x, 5, 0);
		for (int i = 0; i < 20; i++) { tri[i * 3] = i * 2; tri[i * 3 + 1] = i * 2 + 2; tri[i * 3 + 2] = i * 2 + 1; }
		tri[60] = 3; tri[61] = 1; tri[62] = 5;
		mesh.vertices = v;
		mesh.triangles = tri;
		pathObj.AddComponent<MeshFilter>().sharedMesh = mesh;
		pathObj.AddComponent<Path>();
		GameObject trigger = Part(road, "RoadTrigger", asset);
		BoxCollider box = trigger.AddComponent<BoxCollider>();
		box.isTrigger = true;
		// Across the whole road and deep enough to be met a little before the previous road runs out.
		box.size = new Vector3(30, 10, 8);
		return road;
	}
}
