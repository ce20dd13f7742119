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
		// The books list their cards' ids by group, as set in the inspector: characters by top star,
		// pets by quality (S, A, B, C).
		PetBookPageActiveController petBook = Add("PetBookPageActiveController", root).AddComponent<PetBookPageActiveController>();
		petBook.star5 = new[] { 15, 16, 17, 18, 19 };
		petBook.star4 = new[] { 9, 10, 12, 13, 14 };
		petBook.star3 = new[] { 4, 5, 6, 7, 8 };
		petBook.star2 = new[] { 0, 1, 2, 3, 11 };
		// The tail page shows its particle (a level object) while it is open.
		GameObject tailPage = Add("TailPageActiveController", root);
		GameObject tailParticle = Add("TailParticle", root);
		tailParticle.SetActive(false);
		tailPage.AddComponent<TailPageActiveController>().tailParticle = tailParticle;
		PlayerBookPageController playerBook = Add("PlayerBookPageController", root).AddComponent<PlayerBookPageController>();
		playerBook.star5 = new[] { 9, 22, 23, 24, 25, 27, 28, 29 };
		playerBook.star4 = new[] { 6, 8, 10, 15, 16, 17, 20, 21, 26 };
		playerBook.star3 = new[] { 4, 5, 7, 13, 14, 19 };
		playerBook.star2 = new[] { 0, 1, 2, 3, 12 };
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

		// The card and pet draws' result page.
		Add("BuyCardPageController", root, typeof(BuyCardPageController));

		// The card page is part of the level, hidden until navigation shows it. Its child 0 "Main" holds
		// the bag (0/0 under a scroll panel), the evolution pair (1/0, its cards under 1/0/0, 1/1 the
		// effect's place) and the upgrade/evolution buttons (2: CardUpgrade shows 0/1 or the confirm
		// pairs 2/3); 1 the material list (its child 0 panel, 0/0 the scroll, 0/0/0 the rows); 2 the
		// card's properties (3 the rank view); 8 the lower slide (its panel: 1 confirm, 2 cancel, 3 price).
		GameObject playerPage = Add("PlayerPage", Add("PlayerPageController", root, typeof(PlayerPageController)));
		playerPage.SetActive(false);
		GameObject main = Add("Main", playerPage);
		Add("Bag", Add("Scroll", main, typeof(UIPanel)), typeof(PlayerPageBag));
		GameObject evolution = Add("Evolution", main);
		Add("Cards", Add("EvolutionBag", evolution, typeof(PlayerPageEvolutionBag))).SetActive(false);
		Add("Effect", evolution).SetActive(false);
		GameObject upgrade = Add("Upgrade", main, typeof(CardUpgrade));
		Button("UpgradeButton", upgrade, upgrade, "RefreshUpdatepageUpdate");
		Button("EvolutionButton", upgrade, upgrade, "Evolution");
		GameObject upgrading = Add("Upgrading", upgrade);
		upgrading.SetActive(false);
		Button("Confirm", upgrading, upgrade, "Confirm");
		Button("Cancel", upgrading, upgrade, "Cancel");
		GameObject evolving = Add("Evolving", upgrade);
		evolving.SetActive(false);
		Button("Confirm", evolving, upgrade, "Confirm");
		Button("Cancel", evolving, upgrade, "Cancel");
		GameObject materials = Add("Panel", Add("EvolutionList", playerPage, typeof(EvolutionListController)));
		materials.SetActive(false);
		Add("List", Add("Scroll", materials, typeof(UIPanel), typeof(UIScrollView)), typeof(PlayerEvolutionListDisplay));
		GameObject property = Add("Property", playerPage, typeof(PropertyControler), typeof(PossessedPlayer));
		for (int i = 0; i < 4; i++) Add(i.ToString(), property).SetActive(i < 3);
		for (int i = 3; i < 8; i++) Add(i.ToString(), playerPage);
		GameObject slide = Add("Panel", Add("DownSlid", playerPage, typeof(DownPanelControl)));
		slide.transform.localPosition = new Vector3(0, -469, 0);
		Add("Title", slide, typeof(UILabel)).GetComponent<UILabel>().text = "升级";
		Button("Confirm", slide, upgrade, "Confirm");
		Button("Cancel", slide, upgrade, "Cancel");
		GameObject price = Add("Price", slide, typeof(UpgradePrice));
		Add("Coin", price, typeof(UILabel));
		Add("Hint", price, typeof(UILabel));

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

		// PayorController's children 0 to 2 are the coin, diamond and stamina shortage panels, each with its
		// button to its market.
		GameObject payor = Add("PayorController", root, typeof(PayorController));
		foreach (string kind in new[] { "Coin", "Diamond", "Stamina" })
		{
			GameObject panel = Add(kind + "Shortage", payor);
			Button("Market", panel, payor, "Open" + kind + "Market");
			panel.SetActive(false);
		}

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
		clearButton.target = current.transform.Find("fixed").gameObject;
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

		// The screen-fit helpers (against the 640x1136 portrait screen): the team panel scales when
		// PlayerSelectUI posts UI_ADJUST_SCREEN; the loading screen and the home's background stretch
		// across the width (the background sized to that screen); the team slots spread with it; the
		// setting button keeps 114 in from the right edge; the back button's anchor is enabled on start.
		home.transform.Find("RolePanelContainer").gameObject.AddComponent<KeepAspectRatioScaler>();
		loading.AddComponent<FixScreenSProportion>();
		GameObject background = Add("Background", home, typeof(UISprite), typeof(ScaleToScreenWidth));
		UISpriteDimensionsFix size = background.AddComponent<UISpriteDimensionsFix>();
		size.w = size.x = 640;
		size.h = size.y = 1136;
		for (int i = 0; i < 3; i++) home.transform.Find("RolePanelContainer/RolePanel/" + i).gameObject.AddComponent<FixScreenXProportion>();
		home.transform.Find("SettingButton").gameObject.AddComponent<FixScreenXproportionNew>();
		GameObject back = root.transform.Find("NavigationController/Back").gameObject;
		back.AddComponent<UIAnchor>().enabled = false;
		back.AddComponent<ReActiveAnchor>();
		// The badge level-up effect draws over the UI; the new badge pops in (grows, shrinks, settles).
		root.transform.Find("huizhangLevelUpEffect/Effect").gameObject.AddComponent<SetRenderQueue>();
		SizeChangeController badgePop = root.transform.Find("UpdateBadgeLevelPage/Panel/NewBadge").gameObject.AddComponent<SizeChangeController>();
		badgePop.timeA = 0.2f;
		badgePop.scaleA = 0.3f;
		badgePop.timeB = 0.15f;
		badgePop.scaleB = -0.4f;
		badgePop.timeC = 0.1f;
		badgePop.scaleC = 0.1f;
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
