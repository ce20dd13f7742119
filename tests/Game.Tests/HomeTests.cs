/*
 * Drives home pages by clicks on a home level built past the guide, then checks the save through
 * the services. One test cancels a card feed and checks that nothing was spent. One clicks the
 * settings toggles in a fixed order to raise the badge. One captures the level load asked by the
 * tool shop's start button, by swapping Engine.LevelLoader and restoring it to null.
 */
namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;
using static GameTests.Fresh;

public class HomeTests
{
	const string CardPage = "UI Root/PlayerPageController/PlayerPage/";

	[Fact]
	public void AFoodCardChosenOnTheCardPageIsKeptWhenTheFeedIsCancelled()
	{
		ServiceFactory sf = Home(true);
		ICardService cards = sf.GetCardService();
		// The returned ids name the cards' objects in the bag, so clicks reach them by id.
		int target = cards.CreateTargetCard(1, 1, 2);
		int food = cards.CreateTargetCard(2, 1, 2);
		int coins = sf.GetUserInfoService().GetCoinCount();
		Click("UI Root/HomePage/HomeActive/HomeGoToPlayer");
		// Selecting the target and then pressing Upgrade puts the bag into choosing. In that state
		// the next clicked card goes into GeneralControler.selectCards as food.
		Click(CardPage + "Main/Scroll/Bag/0/" + target);
		Click(CardPage + "Main/Upgrade/UpgradeButton");
		Click(CardPage + "Main/Scroll/Bag/0/" + food);
		Assert.Single(GeneralControler.selectCards);

		// Cancel must reset the static bag status and selection and the food card's own status,
		// and must leave the card and the coins untouched.
		Click(CardPage + "DownSlid/Panel/Cancel");
		Assert.Equal(BagStatus.NORMAL, GeneralControler.bagStatus);
		Assert.Empty(GeneralControler.selectCards);
		Assert.Equal(CardStatus.NORMAL, GameObject.Find(CardPage + "Main/Scroll/Bag/0/" + food).GetComponent<CardSelfControl>().cardStatus);
		Assert.NotNull(cards.GetCard(food));
		Assert.Equal(coins, sf.GetUserInfoService().GetCoinCount());
	}

	[Fact]
	public void MusicAndSoundSwitchAndTheCheatSequenceRaisesTheBadge()
	{
		ServiceFactory sf = Home(true);
		// The buttons are looked up through the panel's transform, which reaches children whether
		// or not they are active.
		Transform settings = GameObject.Find("UI Root/SettingPanel").transform.GetChild(0);
		GameObject musicOn = settings.Find("Music/MusicOn").gameObject, musicOff = settings.Find("Music/MusicOff").gameObject;
		GameObject soundOn = settings.Find("Audio/AudioOn").gameObject, soundOff = settings.Find("Audio/AudioOff").gameObject;
		Click("UI Root/HomePage/HomeActive/SettingButton");
		// The extra step lets the settings panel finish opening before activeSelf is read.
		Engine.Step();
		Assert.True(settings.gameObject.activeSelf);

		int badge = sf.GetBadgeService().GetBadgeLevel();
		// 0101010: music, sound, music, sound, music, sound, music.
		foreach (GameObject b in new[] { musicOn, soundOn, musicOff, soundOff, musicOn, soundOn, musicOff }) Click(b);
		Assert.Equal(badge + 1, sf.GetBadgeService().GetBadgeLevel());
		UIAudioController audio = GameObject.Find("UI Root/UIAudioController").GetComponent<UIAudioController>();
		Assert.Equal(1f, audio.GetComponent<AudioSource>().volume);
		Assert.Equal(0f, audio.toolUpgradeAudio.volume);
		Assert.Equal(0, sf.GetUserInfoService().GetAudioStutas());
		Assert.True(soundOff.activeSelf);
	}

	[Fact]
	public void TheToolShopsStartButtonStartsAClassicRun()
	{
		ServiceFactory sf = Home(true);
		string asked = null;
		// The loader only records the asked level's name, so no level is loaded.
		Engine.LevelLoader = name => asked = name;
		// The home came up: the loading screen is gone.
		Assert.Null(GameObject.Find("UI Root/UIPreLoader/LoadingScreen"));
		Click("UI Root/HomePage/HomeActive/HomeGotoToolBuy");
		Click("UI Root/ToolBuyPageController/ToolBuyPageContainer(Clone)/1-startButton");
		// 40 frames let the start button's sequence reach the level load before the loader is
		// reset.
		Engine.Run(40);
		Engine.LevelLoader = null;
		Assert.Equal(4, sf.GetUserInfoService().GetStrengthCount());
		Assert.Equal(GameModeService.NORMAL_MODE, sf.GetGameModeService().GetCurrentGameMode());
		Assert.Equal("sceneRoadBlock_yu_0320", asked);
	}
}
