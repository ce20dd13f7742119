// The home UI level's entry objects (sceneGameMaster / UI_0320_Final), as its scene would hold them.
using System.Reflection;
using UnityEngine;

public static class HomeScene
{
	public static void Build(string level)
	{
		if (level != "sceneGameMaster" && level != "UI_0320_Final") return;

		GameObject root = Add("UI Root", null);
		GameObject camera = Add("Camera", root);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<UICamera>();

		Add("LoadingScreen", Add("UIPreLoader", root, typeof(UIPreloader)));
		GameObject navigation = Add("NavigationController", root, typeof(NavigationController));
		Button("Back", navigation, navigation, "NavigationBack");
		Add("GeneralControler", root, typeof(GeneralControler));
		Add("DoOnMainThread", root, typeof(DoOnMainThread));

		// Background music on the controller itself, one child per named sound effect.
		GameObject audio = Add("UIAudioController", root, typeof(AudioSource));
		UIAudioController audioController = audio.AddComponent<UIAudioController>();
		foreach (FieldInfo f in typeof(UIAudioController).GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(audioController, Add(f.Name, audio, typeof(AudioSource)).GetComponent<AudioSource>());

		// HomeControler moves child 0 on and off screen.
		GameObject homePage = Add("HomePage", root, typeof(HomeControler));
		GameObject home = Add("HomeActive", homePage);
		Add("TotalWater", home);
		foreach (MethodInfo m in typeof(HomeControler).GetMethods())
			if (m.Name.StartsWith("HomeGo") && m.GetParameters().Length == 0) Button(m.Name, home, homePage, m.Name);
		Button("SettingButton", home, null, "ClickThis").AddComponent<SettingShow>();

		// Settings: child 0 is the panel; music and sound each show child 0 when on, child 1 when off.
		GameObject settings = Add("Setting", Add("SettingPanel", root, typeof(SettingPanelActive)));
		settings.SetActive(false);
		Add("Close", settings, typeof(SettingClose));
		GameObject music = Add("Music", settings, typeof(MusicActive));
		Button("MusicOn", music, null, "CloseMusic").AddComponent<MusicSetingControl>();
		Button("MusicOff", music, null, "OpenMusic").AddComponent<MusicSetingControl>();
		GameObject sound = Add("Audio", settings, typeof(AudioActive));
		Button("AudioOn", sound, null, "CloseAudio").AddComponent<AudioSettingControl>();
		Button("AudioOff", sound, null, "OpenAudio").AddComponent<AudioSettingControl>();

		// Page controllers; each builds its page under itself when navigation shows it.
		Add("ToolBuyPageController", root, typeof(ToolBuyPageController));
		Add("ToolUpgradeController", root, typeof(ToolUpgradeController));
		Add("MarketActiveControler", root, typeof(MarketActiveControler));
		Add("PetPageActiveController", root, typeof(PetPageActiveController));
		Add("PetBookPageActiveController", root, typeof(PetBookPageActiveController));
		Add("TailPageActiveController", root, typeof(TailPageActiveController));
		Add("PlayerBookPageController", root, typeof(PlayerBookPageController));
		Add("BadgePageController", root, typeof(BadgePageController));
		Add("TaskPageController", root, typeof(TaskPageController));
		Add("EventPageActiveController", root, typeof(EventPageActiveController));
		Add("EventDetailActiveController", root, typeof(EventDetailActiveController));
		Add("EventMarketActiveController", root, typeof(EventMarketActiveController));
		Add("EventRankPanelActiveController", root, typeof(EventRankPanelActiveController));

		// The event prize pop: child 0 the panel (off), with its close button and the prize slots 1 and 2.
		GameObject prizePop = Add("EventPrizeRewardPageController", root);
		GameObject prizePanel = Add("Panel", prizePop);
		Button("Close", prizePanel, prizePop, "GetRewardPanelHide");
		for (int i = 1; i < 3; i++) Add("count", Add("Prize" + i, prizePanel, typeof(UISprite)), typeof(UILabel));
		prizePanel.SetActive(false);
		prizePop.AddComponent<EventPrizeRewardPageController>();

		// PayorController's children 0 to 2 are the coin, diamond and stamina shortage panels.
		GameObject payor = Add("PayorController", root, typeof(PayorController));
		foreach (string panel in new[] { "CoinShortage", "DiamondShortage", "StaminaShortage" }) Add(panel, payor).SetActive(false);
	}

	public static GameObject Add(string name, GameObject parent, params System.Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		foreach (System.Type t in components) go.AddComponent(t);
		return go;
	}

	// A button sends method to target (or to itself) when clicked.
	static GameObject Button(string name, GameObject parent, GameObject target, string method)
	{
		GameObject go = Add(name, parent);
		MyButton button = go.AddComponent<MyButton>();
		button.target = target ?? go;
		button.onClickName = method;
		return go;
	}
}
