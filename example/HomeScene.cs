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
		Add("NavigationController", root, typeof(NavigationController));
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
		Button("SignInButton", home, null, "ClickThis").AddComponent<SignInpageShow>();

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
		Add("SignInPageController", root, typeof(SignInPageController));

		// The badge level-up page: child 0 holds 0 the reward message, 1 and 2 the old and new badge, 3 the
		// confirm button; its effect is found by name.
		GameObject badgeUp = Add("UpdateBadgeLevelPage", root);
		GameObject badgeUpPanel = Add("Panel", badgeUp);
		badgeUpPanel.SetActive(false);
		Add("Reward", Add("Message", badgeUpPanel), typeof(UILabel));
		Add("OldBadge", badgeUpPanel, typeof(UISprite));
		Add("NewBadge", badgeUpPanel, typeof(UISprite));
		Button("Sure", badgeUpPanel, badgeUp, "UpdateBadgeLevel");
		badgeUp.AddComponent<UpdateBadgeLevelPageController>();
		Add("Effect", Add("huizhangLevelUpEffect", root));

		// Mail: child 0 holds 0 and 1 the friend and system lists, 2 and 3 their tabs (0 chosen, 1 not,
		// 2 the count badge with its label), 4 close, 5 and 6 take-all for each list.
		GameObject mail = Add("MailActiveController", root);
		GameObject mailPage = Add("MailPage", mail);
		mailPage.SetActive(false);
		Add("FriendList", mailPage);
		Add("SystemList", mailPage);
		foreach (string tab in new[] { "Friend", "System" })
		{
			GameObject button = Button(tab + "Tab", mailPage, mail, tab.ToLower() + "MailsShow");
			Add("On", button);
			Add("Off", button);
			Add("Label", Add("Count", button), typeof(UILabel));
		}
		Button("Close", mailPage, mail, "MailPanelHide");
		Button("ReceiveAllFriendMail", mailPage, mail, "ReceiveAllFriendMail");
		Button("ReceiveAllSystemMail", mailPage, mail, "ReceiveAllSystemMail");
		mail.AddComponent<MailActiveController>();

		// A notice mail's text: child 0 is the pop, whose child 1 holds the text as child 1.
		GameObject notice = Add("SystemAnnouncement", root);
		GameObject noticePop = Add("Announcement", notice);
		noticePop.SetActive(false);
		Add("Background", noticePop);
		GameObject noticeContent = Add("Content", noticePop);
		Add("Title", noticeContent, typeof(UILabel));
		Add("Text", noticeContent, typeof(UILabel));
		Button("Close", noticePop, notice, "SystemAnnouncementHide");
		notice.AddComponent<SystemAnnouncementController>();

		// The card and pet draws' result page, and the pages' back button (NavigationController.Back: home again).
		Add("BuyCardPageController", root, typeof(BuyCardPageController));
		Button("BackButton", root, root.transform.Find("NavigationController").gameObject, "Back");

		// PayorController's children 0 to 2 are the coin, diamond and stamina shortage panels.
		GameObject payor = Add("PayorController", root, typeof(PayorController));
		foreach (string panel in new[] { "CoinShortage", "DiamondShortage", "StaminaShortage" }) Add(panel, payor).SetActive(false);

		HomeLevel(root, home);
	}

	// The home level's own widgets: the counts, the team and its list, the pops, the loading label.
	static void HomeLevel(GameObject root, GameObject home)
	{
		// The coin and diamond counts; the stamina count (child 0) and its water dots (child 1) on
		// TotalWater, where the start of a run drops its effect; the team's score.
		Add("TotalCoin", home, typeof(UILabel), typeof(UITotalCoin));
		Add("TotalDiamond", home, typeof(UILabel), typeof(UITotalDiamond));
		GameObject water = home.transform.Find("TotalWater").gameObject;
		Add("WaterTime", water, typeof(UILabel));
		Add("WaterPanel", water);
		water.AddComponent<UIStaminaControl>();
		Add("TeamScore", home, typeof(UILabel), typeof(HomeTeamScore));
		// The pet button's child 0 is its lock.
		GameObject pet = home.transform.Find("HomeGotoPet").gameObject;
		Add("Lock", pet);
		pet.AddComponent<PetButtonRefresh>();

		// The team: PlayerSelectUI's children 0..2 are the slots, named by their index for the button
		// that opens the list (0 back, 1 name, 2 stars, 3 lock (0: add and lock marks, 1 tip),
		// 4 level (0 label), 5 score, 6 selection mark, 7 model holder).
		GameObject team = Add("RolePanel", Add("RolePanelContainer", home));
		for (int i = 0; i < 3; i++)
		{
			GameObject slot = Button(i.ToString(), team, null, "ClickThis");
			Add("Back", slot);
			Add("Name", slot, typeof(UILabel));
			Add("Stars", slot, typeof(UISprite));
			GameObject lockMark = Add("Lock", slot);
			GameObject marks = Add("Marks", lockMark);
			Add("Add", marks);
			Add("Locked", marks);
			Add("Tip", lockMark, typeof(UILabel));
			Add("Label", Add("Level", slot), typeof(UILabel));
			Add("Score", slot);
			Add("Selected", slot);
			Add("Model", slot);
			slot.AddComponent<PlayerListPanelButten>();
		}
		team.AddComponent<PlayerSelectUI>();

		// The team list, moved on screen by PlayerListPanelShow: its header (0 slot sprite, 1 slot
		// number, 2 clear button, 3 close button, 4 title) and body (1 the scroll view with the list
		// of rows, 2 the row of the card in the slot, a PlayerRow).
		GameObject listController = Add("PlayerListController", root);
		GameObject listPanel = Add("PlayerListPanel", listController);
		GameObject header = Add("Header", listPanel);
		Add("SlotSprite", header, typeof(UISprite));
		Add("SlotNumber", header, typeof(UILabel));
		GameObject clear = Add("Clear", header);
		Button("Close", header, listController, "TeamListHide");
		Add("Title", header);
		GameObject body = Add("Body", listPanel);
		Add("Frame", body);
		GameObject scroll = Add("Scroll", body, typeof(UIPanel), typeof(UIScrollView));
		GameObject list = Add("List", scroll);
		GameObject row = Object.Instantiate((GameObject)Resources.Load("UI/Homepage/PlayerRow"));
		GameObject current = row.transform.GetChild(0).gameObject;
		current.transform.parent = body.transform;
		Object.Destroy(row);
		current.name = "CurrentSlotRow";
		MyButton clearButton = clear.AddComponent<MyButton>();
		clearButton.target = current.transform.Find("Fixed").gameObject;
		clearButton.onClickName = "Clicked";
		list.AddComponent<PlayerListDisplay>();
		listController.AddComponent<PlayerListPanelShow>();

		// The pops: child 0 the message box (its label and close button), child 1 the toast
		// (0: label and background).
		GameObject pop = Add("ConmonPop", root);
		GameObject box = Add("GeneralPop", pop);
		Add("Label", box, typeof(UILabel));
		Button("Close", box, pop, "GeneralPopClose");
		box.SetActive(false);
		GameObject toast = Add("SimplePanel", pop);
		GameObject toastContent = Add("Content", toast);
		Add("Label", toastContent, typeof(UILabel));
		Add("Background", toastContent, typeof(UISprite));
		toast.SetActive(false);
		pop.AddComponent<ConmonPop>();

		// The operator's about and more buttons, shown by CTCCUIController.
		GameObject ctcc = Add("CTCCUI", root);
		GameObject ctccPanel = Add("Panel", ctcc);
		Button("About", ctccPanel, ctcc, "AboutClick");
		Button("More", ctccPanel, ctcc, "MoreClick");
		ctccPanel.SetActive(false);
		ctcc.AddComponent<CTCCUIController>();

		// The loading screen's label rocks the screen's child 1.
		GameObject loading = root.transform.Find("UIPreLoader/LoadingScreen").gameObject;
		GameObject loadingLabel = Add("Label", Add("Loading", loading), typeof(UILabel));
		Add("Fish", loading);
		loadingLabel.AddComponent<LoadingLabel>().rotate = new Vector3(0, 0, 10);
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
