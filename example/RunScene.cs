// The run level (sceneRoadBlock_yu_0320): puts in the objects that the run's code finds by name or
// needs to exist and never creates itself, as the level would hold them.
using UnityEngine;

public static class RunScene
{
	public static void Build()
	{
		// The obstacle managers, off until the warm-up (under Container) or a split road (under
		// roadblockSelector, which lays the pattern of the level that the split ends on the second branch
		// and turns off, keeping its pieces until the next split) turns them on,
		// and one pattern a level (named after it): a row of coins in the middle lane, then an
		// obstacle in the right one.
		foreach (string n in new[] { "Container", "roadblockSelector" })
		{
			GameObject manager = Child(new GameObject(n), "roadblock");
			manager.SetActive(false);
			manager.AddComponent<RoadBlockSelector>();
			manager.AddComponent<ObstacleManager>().onePathOnly = n == "roadblockSelector";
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
		// Child 4's trigger stays on the road while the player flies above it (a flight, a whale)
		// and hands each road's trigger to the player's road follower; turned on after the warm-up.
		GameObject roadFollowerTrigger = Child(momo.transform.GetChild(4).gameObject, "RoadFollowerTrigger");
		roadFollowerTrigger.transform.localPosition = new Vector3(0, -1, 0);
		roadFollowerTrigger.AddComponent<BoxCollider>().isTrigger = true;
		roadFollowerTrigger.AddComponent<Rigidbody>();
		roadFollowerTrigger.AddComponent<RoadFollowerTriggerDelegate>();
		roadFollowerTrigger.SetActive(false);
		Child(Child(Child(momo, "fish-far"), "far"), "light").AddComponent<ParticleSystem>();
		// The follow camera's targets: the road's middle (its own, the lanes move the camera by
		// CameraPositionX) and the higher view that CameraSwitchOn turns it to until CameraSwitchOff.
		GameObject cameraTarget = Child(momo, "cameraTarget");
		Child(momo, "cameraSwitchTarget").transform.localPosition = new Vector3(0, 4, 0);
		// The player's children: 3 holds the model (3/0/0/2 the effects anchor, 3/0 the role that
		// SelectCharacter puts the swimming character in), 4 the effects.
		for (int i = 0; i < 3; i++) Child(body, "part" + i);
		GameObject model = Child(body, "model");
		model.AddComponent<Animation>();
		GameObject role = Child(Child(model, "role"), "avatar");
		for (int i = 0; i < 3; i++) Child(role, "anchor" + i);
		Child(model, "tailContainer");
		Child(body, "effects").AddComponent<InvincibleFlash>();
		GameObject magnet = Child(body, "MagnetTrigger");
		magnet.AddComponent<BoxCollider>().isTrigger = true;
		magnet.GetComponent<BoxCollider>().enabled = false;
		magnet.AddComponent<MagnetTrigger>();
		body.AddComponent<BoxCollider>();
		body.AddComponent<Rigidbody>();
		body.AddComponent<InGameStats>();
		// Player first: the power-up scripts reach it from their Awake.
		Player player = body.AddComponent<Player>();
		body.AddComponent<LevelManager>();
		body.AddComponent<RoadSelector>();
		body.AddComponent<RoadManager>();
		body.AddComponent<RoadConnector>();
		body.AddComponent<PatternManager>();
		FollowCamera follow = body.AddComponent<FollowCamera>();
		follow.targetObject = cameraTarget;
		body.AddComponent<FollowCameraOffSet>();
		body.AddComponent<TurningCamera>();
		RoadFollower follower = body.AddComponent<RoadFollower>();
		follower.speed = follower.speedBackup = 25;
		foreach (System.Type t in new[] { typeof(ToolParticleActiveManager), typeof(Shield), typeof(MagnetManager),
			typeof(DoubleCoinManager), typeof(Enlarge), typeof(SpeedManager), typeof(FlightStatus), typeof(Skip),
			typeof(ObstacleFlyaway), typeof(TailPositionFix), typeof(PetPositionFix), typeof(ElfPositionFix), typeof(SelectCharacter) })
			body.AddComponent(t);
		player.roadFollower = follower;

		// The first road, enabled by ObjectPreloader when the warm-up is done.
		GameObject first = (GameObject)Object.Instantiate(Resources.Load("PrimitiveObjects/road-vvv"));
		first.name = "road-vvv";
		// Road models run along their local y (RoadConnector turns each next road's up to the path).
		first.transform.rotation = Quaternion.Euler(90, 0, 0);
		first.AddComponent<FirstRoadBootstrap>().enabled = false;

		GameObject playingUI = PlayingUI();
		Child(new GameObject("SkipScoreAnchor"), "label").AddComponent<UILabel>();
		GameObject result = new GameObject("ResultControl");
		ResultPage(Child(result, "ResultPage"));
		result.AddComponent<ResultControl>().enabled = false;
		new GameObject("ObjectPreloader").AddComponent<ObjectPreloader>();

		// The scene helpers of the run level.
		// The skyboxes (child 0 the normal one, child 1 the tunnel's) and the camera that draws them.
		GameObject skybox = new GameObject("Skybox");
		Child(skybox, "normal");
		Child(skybox, "tunnel").SetActive(false);
		GameObject skyCamera = Child(skybox, "SkyboxCamera");
		skyCamera.AddComponent<Camera>();
		skyCamera.AddComponent<SkyboxCamera>();
		skybox.AddComponent<SkyboxSwitcher>();
		// The light over the player (Momo's fish-far, a sibling of the player) stays one unit below it.
		momo.transform.Find("fish-far").gameObject.AddComponent<TianguangHeight>();
		// The cloud effect at the end of a flight shows on the playing UI's camera.
		playingUI.transform.GetChild(0).gameObject.AddComponent<CloudEffectsControl>();
		// The sea's surface: its waves move with the run and stop on pause.
		GameObject water = new GameObject("Water");
		water.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		water.AddComponent<WaterSimple>();
		RunCourse.Build();
		RunSetPieces.Build();
		RunFlight.Build();
	}

	// The run's screens. PlayingUI/Camera/PlayingUIPanel: 0 the start offers (shown when the
	// count-down ends), 1 the HUD (pause button, score, rank, coin, multiplier), 2 the power-up
	// timers, 3 the mileage banner, 4 the flight energy, 5 the pause page, 6 blank, 7 and 8 the
	// badge challenge's win and lose pages, then the rebirth page. PopUpUIRoot/Camera/Anchor: 0 the
	// preloader shown while leaving, the loading cover, the count-down and the old pause window.
	public static GameObject PlayingUI()
	{
		GameObject playingUI = new GameObject("PlayingUI");
		// The badge challenge's progress, drawn in the badge challenge mode only.
		playingUI.AddComponent<BadgeTasksProgress>();
		GameObject panel = Child(Child(playingUI, "Camera"), "PlayingUIPanel");

		GameObject offers = Child(Child(panel, "startTools"), "offers");
		offers.SetActive(false);
		Offer(offers, "startRush", typeof(StartRushController), "StartRushToGo");
		Offer(offers, "gradeUp", typeof(GradeUpControl), "GradeUpToGo");

		GameObject hud = Child(panel, "hud");
		// The pause button: its first two children are turned off during a guide.
		GameObject pause = Button(hud, "Button", null, "TogglePause");
		pause.AddComponent<UIPause>();
		Child(pause, "icon");
		Child(pause, "frame");
		Label(hud, "score", typeof(UIScore));
		Child(hud, "rank");
		Label(hud, "coin", typeof(UICoin));
		// The multiplier, its flash replayed on each refresh; the running "x" value; the next member's.
		Child(Label(hud, "beiShou", typeof(UIScoreMultiplier)), "flash");
		Label(hud, "multiplier", typeof(UIMultiplier));
		Label(hud, "nextMultiplier", typeof(UIMultiplierDelta));

		// A timer a power-up (double coin, enlarge, magnet, shield): 1 the fading mask, 2 the
		// shrinking line, 4 the seconds left.
		GameObject slots = Child(Child(panel, "toolTimer"), "slots");
		slots.transform.parent.gameObject.AddComponent<ToolTimerController>();
		foreach (string n in new[] { "doubleCoin", "enlarge", "magnet", "shield" })
		{
			GameObject slot = Child(slots, n);
			Child(slot, "icon");
			Ring(Child(slot, "mask"));
			Child(slot, "line").AddComponent<UISprite>();
			Child(slot, "frame");
			Child(slot, "time").AddComponent<UILabel>();
			slot.AddComponent<ToolTimerSelfControl>();
			slot.SetActive(false);
		}

		GameObject mileage = Child(panel, "mileage");
		Child(mileage, "label").AddComponent<UILabel>();
		mileage.AddComponent<MileageLabelControl>();
		Ring(Child(panel, "flyEnergy")).AddComponent<FlyEnergyUI>();

		// The pause page: resume, restart and back to the menu, sent to the pause button, and the
		// two hidden cheat taps.
		GameObject pausePage = Child(panel, "pausePage");
		GameObject page = Child(pausePage, "page");
		page.SetActive(false);
		Button(page, "resume", pause, "TogglePause");
		Button(page, "restart", pause, "Restart");
		Button(page, "menu", pause, "BackToMenu");
		page.AddComponent<InGameCheats>();
		Button(page, "cheat0", page, "cheat_0");
		Button(page, "cheat1", page, "cheat_1");
		pausePage.AddComponent<PausePageController>();

		Child(panel, "item6");
		// The badge challenge's win and lose pages, each going back to the menu.
		foreach (System.Type t in new[] { typeof(InGameChallengeSucceedController), typeof(InGameChallengeDefeatController) })
		{
			GameObject challenge = Child(panel, t == typeof(InGameChallengeSucceedController) ? "challengeSucceed" : "challengeDefeat");
			GameObject content = Child(challenge, "page");
			content.SetActive(false);
			Button(content, "menu", pause, "BackToMenu");
			challenge.AddComponent(t);
		}
		RebirthPage(panel);

		GameObject popUp = new GameObject("PopUpUIRoot");
		GameObject anchor = Child(Child(popUp, "Camera"), "Anchor");
		// Named as GameStarter finds the loading screen when the pause page restarts the run; shown
		// before it, it holds the stamina drops and the start button where a classic restart (out of
		// the guide) plays its drop effects, found by these names.
		GameObject preloader = Child(anchor, "UIPreLoader");
		Child(preloader, "LoadingScreen");
		Child(preloader, "TotalWater");
		Child(preloader, "1-startButton");
		preloader.SetActive(false);
		// The opening: a cover until the warm-up is done, then the count-down hands over control.
		Child(anchor, "LoadingCover");
		GameObject countDown = Child(anchor, "StartGameCountDown");
		Child(countDown, "readyGo");
		countDown.AddComponent<UIStartGameCountDown>();
		// The older pause window, which nothing in the run opens.
		GameObject window = Child(anchor, "WindowAnchor");
		Child(window, "return").AddComponent<UIReturnGame>();
		Child(window, "restart").AddComponent<UIRestartGame>();
		Child(window, "menu").AddComponent<UIReturnToMenu>();
		window.SetActive(false);
		return playingUI;
	}

	// A start offer: child 0 the button (its countdown bar at 0/0/0/0) that sends method to it.
	static void Offer(GameObject parent, string name, System.Type controller, string method)
	{
		GameObject offer = Child(parent, name);
		GameObject button = Button(offer, "button", offer, method);
		Child(Child(Child(button, "bar"), "bg"), "fill").AddComponent<UISprite>();
		offer.AddComponent(controller);
	}

	static GameObject Label(GameObject parent, string name, System.Type script)
	{
		GameObject label = Child(parent, name);
		label.AddComponent<UILabel>();
		label.AddComponent(script);
		return label;
	}

	static GameObject Button(GameObject parent, string name, GameObject target, string method)
	{
		GameObject go = Child(parent, name);
		go.AddComponent<BoxCollider>();
		MyButton button = go.AddComponent<MyButton>();
		button.target = target ?? go;
		button.onClickName = method;
		return go;
	}

	// A ring or mask drawn by a cut-off material.
	static GameObject Ring(GameObject go)
	{
		go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
		go.AddComponent<IconCutOffBlendModifier>();
		return go;
	}

	// The rebirth page, put in the panel whose second child holds the HUD it hides (pause, score,
	// rank, coin, multiplier): child 0 the item offers (each with its bar, a button to the page),
	// child 1 the diamond offer (the ring, its button with the price label at 1/0/0, and its close button).
	static void RebirthPage(GameObject panel)
	{
		GameObject page = Child(panel, "RebirthPage");
		GameObject offers = Child(page, "normal");
		Child(Button(offers, "toolRebirth", page, "toolRebirthButtonClick"), "bar").AddComponent<UISprite>();
		Child(Button(offers, "toolDierush", page, "toolDierushButtonClick"), "bar").AddComponent<UISprite>();
		GameObject diamond = Child(page, "diamond");
		Ring(Child(diamond, "ring"));
		Child(Child(Button(diamond, "button", page, "DiamondRebirthButtonClick"), "price"), "label").AddComponent<UILabel>();
		Child(diamond, "close").AddComponent<ResuigenceClose>();
		offers.SetActive(false);
		diamond.SetActive(false);
		page.AddComponent<RebirthPageController>();
	}

	// The results page: 0 the three model slots, 1 the panel (score, coin with its icon and mode,
	// best score, record mark, and the run's own score counted up when the count starts), 2 a card
	// info a slot (0 the bar at 0 and level at 1/0, up to 7; 1 the name; 2 the level and exp
	// labels), 3 the fireworks, 4 the team marks, 5..7 the home, again and skip buttons.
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
		Child(panel, "best").AddComponent<UILabel>();
		Child(panel, "record");
		GameObject count = Label(panel, "count", typeof(ResultScore));
		count.AddComponent<ResultDistance>();
		count.SetActive(false);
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
	}

	static GameObject Child(GameObject parent, string name)
	{
		return HomeScene.Add(name, parent);
	}
}
