namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class HomeTests
{
	static GameObject Button(string name, GameObject parent, GameObject target, string method, params Type[] components)
	{
		GameObject go = HomeScene.Add(name, parent, components);
		MyButton button = go.AddComponent<MyButton>();
		button.target = target ?? go;
		button.onClickName = method;
		return go;
	}

	static void Click(GameObject go)
	{
		UICamera.Notify(go, "OnClick", null);
		Engine.Step();
	}

	static void GoTo(NavigationStep step)
	{
		Hashtable data = new Hashtable();
		data.Add(NavigationController.CURRENT_NAVIGATION_KEY, step);
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
		Engine.Step();
	}

	// The tool-buy page and what starting a run from it finds by name.
	static GameObject ToolBuyScene()
	{
		HomeScene.Add("LoadingScreen", HomeScene.Add("UIPreLoader", null, typeof(UIPreloader)));
		HomeScene.Add("NavigationController", null, typeof(NavigationController));
		HomeScene.Add("TotalWater", null);
		GameObject page = HomeScene.Add("ToolBuyPageController", null, typeof(ToolBuyPageController));
		Engine.Step();
		return page;
	}

	[Fact]
	public void HomeButtonGoesToThePageAndBackHome()
	{
		Fresh.Save();
		GameObject page = ToolBuyScene();
		GameObject home = HomeScene.Add("HomePage", null, typeof(HomeControler));
		HomeScene.Add("HomeActive", home);
		GameObject toolBuy = Button("HomeGotoToolBuy", home.transform.GetChild(0).gameObject, home, "HomeGotoToolBuy");
		int freeCards = ServiceFactory.SharedFactory.GetUserInfoService().GetFreeCoinCardCount();
		for (int i = 0; i < 3; i++) Engine.Step();
		// The home came up: the loading screen is gone and the daily free card was given.
		Assert.Null(GameObject.Find("UIPreLoader/LoadingScreen"));
		Assert.Equal(freeCards + 1, ServiceFactory.SharedFactory.GetUserInfoService().GetFreeCoinCardCount());
		Click(toolBuy);
		Assert.Equal(NavigationStep.TOOL_BUY_PAGE, NavigationController.GetCurrentNavigationStatus().navigationStep);
		Assert.NotNull(GameObject.Find("1-startButton"));
		Assert.Equal(4, page.transform.GetChild(0).GetChild(1).childCount);
		GoTo(NavigationStep.NONE);
		Assert.Equal(0, page.transform.childCount);
	}

	[Fact]
	public void CardsChosenAsFoodInTheBagAndCancelled()
	{
		Fresh.Save();
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		cards.CreateTargetCard(1, 1, 2);
		cards.CreateTargetCard(2, 1, 2);
		// The bag's card cell: CardSelfControl with its children 0 to 13.
		GameObject cell = (GameObject)Resources.Load("UI/Player/PlayerCard");
		cell.AddComponent<CardSelfControl>();
		for (int i = 0; i < 14; i++) HomeScene.Add(i.ToString(), cell, i == 3 ? typeof(UILabel) : typeof(UISprite));
		HomeScene.Add("GeneralControler", null, typeof(GeneralControler));
		GameObject playerPage = HomeScene.Add("PlayerPage", null);
		HomeScene.Add("Bag", HomeScene.Add("Scroll", playerPage, typeof(UIPanel)), typeof(PlayerPageBag));
		GameObject upgrade = HomeScene.Add("Upgrade", playerPage, typeof(CardUpgrade));
		for (int i = 0; i < 4; i++) HomeScene.Add(i.ToString(), upgrade);
		Engine.Step();

		upgrade.GetComponent<CardUpgrade>().RefreshUpdatepageUpdate();
		Assert.Equal(BagStatus.UPGRADE, GeneralControler.bagStatus);
		Card food = null;
		foreach (Card card in cards.GetAllCards())
			if (!ServiceFactory.SharedFactory.GetLineUpService().isInLineup(card.id) && card.id != cards.GetDefaultCard().id) food = card;
		CardSelfControl foodCell = PlayerPageBag.IdToGameObject[food.id].GetComponent<CardSelfControl>();
		foodCell.ClickThis();
		Assert.Single(GeneralControler.selectCards);
		Assert.True(foodCell.transform.GetChild(8).gameObject.activeSelf);

		upgrade.GetComponent<CardUpgrade>().Cancel();
		Assert.Equal(BagStatus.NORMAL, GeneralControler.bagStatus);
		Assert.Empty(GeneralControler.selectCards);
		Assert.Equal(CardStatus.NORMAL, foodCell.cardStatus);
		Assert.NotNull(cards.GetCard(food.id));
	}

	[Fact]
	public void TeamListRowPutsItsCardIntoTheSlot()
	{
		Fresh.Save();
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		int cardId = cards.CreateTargetCard(2, 1, 2);
		PlayerListDisplay.cardButtonNumber = 1;
		GameObject row = HomeScene.Add(cardId.ToString(), null);
		HomeScene.Add("Select", row, typeof(PlayerListSelect));
		Engine.Step();
		row.transform.GetChild(0).gameObject.SendMessage("Clicked");
		Assert.Equal(cardId, ServiceFactory.SharedFactory.GetLineUpService().GetLineUp()[1]);
	}

	[Fact]
	public void MusicAndSoundSwitchAndTheCheatSequenceRaisesTheBadge()
	{
		Fresh.Save();
		HomeScene.Add("GeneralControler", null, typeof(GeneralControler));
		GameObject audio = HomeScene.Add("UIAudioController", null, typeof(AudioSource));
		UIAudioController controller = audio.AddComponent<UIAudioController>();
		foreach (var f in typeof(UIAudioController).GetFields())
			if (f.FieldType == typeof(AudioSource)) f.SetValue(controller, HomeScene.Add(f.Name, audio, typeof(AudioSource)).GetComponent<AudioSource>());
		GameObject settings = HomeScene.Add("Setting", HomeScene.Add("SettingPanel", null, typeof(SettingPanelActive)));
		settings.SetActive(false);
		GameObject music = HomeScene.Add("Music", settings, typeof(MusicActive));
		GameObject musicOn = Button("MusicOn", music, null, "CloseMusic", typeof(MusicSetingControl));
		GameObject musicOff = Button("MusicOff", music, null, "OpenMusic", typeof(MusicSetingControl));
		GameObject sound = HomeScene.Add("Audio", settings, typeof(AudioActive));
		GameObject soundOn = Button("AudioOn", sound, null, "CloseAudio", typeof(AudioSettingControl));
		GameObject soundOff = Button("AudioOff", sound, null, "OpenAudio", typeof(AudioSettingControl));
		GameObject show = Button("SettingButton", null, null, "ClickThis", typeof(SettingShow));
		Engine.Step();
		Click(show);
		Engine.Step();
		Assert.True(settings.activeSelf);

		int badge = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
		// 0101010: music, sound, music, sound, music, sound, music.
		foreach (GameObject b in new[] { musicOn, soundOn, musicOff, soundOff, musicOn, soundOn, musicOff }) Click(b);
		Assert.Equal(badge + 1, ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel());
		Assert.Equal(1f, audio.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, controller.toolUpgradeAudio.volume);
		Assert.Equal(0, ServiceFactory.SharedFactory.GetUserInfoService().GetAudioStutas());
		Assert.True(soundOff.activeSelf);
	}

	[Fact]
	public void StartButtonStartsAClassicRun()
	{
		Fresh.Save();
		ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
		string asked = null;
		Engine.LevelLoader = name => asked = name;
		ToolBuyScene();
		GoTo(NavigationStep.TOOL_BUY_PAGE);
		Click(GameObject.Find("1-startButton"));
		for (int i = 0; i < 40; i++) Engine.Step();
		Engine.LevelLoader = null;
		Assert.Equal(4, ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount());
		Assert.Equal(GameModeService.NORMAL_MODE, ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode());
		Assert.Equal("sceneRoadBlock_yu_0320", asked);
	}
}
