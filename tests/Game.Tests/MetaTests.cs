namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs between runs: shops, draws, upgrades and the badge.
public class MetaTests
{
	static string dir;

	static ServiceFactory FreshSave()
	{
		ServiceFactory sf = Fresh.Save();
		dir = Application.persistentDataPath;
		return sf;
	}

	// Writes the save, reads it back from the file and builds the services anew on it.
	static ServiceFactory Reload()
	{
		PreviewLabs.PlayerPrefs.Flush();
		Application.persistentDataPath = dir + "-other";
		PreviewLabs.PlayerPrefs.HasKey("x");
		Application.persistentDataPath = dir;
		return Fresh.Factory();
	}

	static int PetLevels(IPetService pets)
	{
		int sum = 0;
		foreach (Pet p in pets.GetAllPets()) if (p.owned) sum += p.level;
		return sum;
	}

	[Fact]
	public void ToolShopSellsAMysteryBoxAndADieRushForCoins()
	{
		IUserInfoService info = FreshSave().GetUserInfoService();
		info.AddCoinCount(3000 - info.GetCoinCount());
		GameObject root = Fresh.Tree("ToolBuy", null, 2, 2);
		root.transform.GetChild(0).gameObject.SetActive(false);
		GameObject list = root.transform.GetChild(1).gameObject;
		MarketToolBuy box = new GameObject("Buy") { transform = { parent = new GameObject("t000") { transform = { parent = list.transform } }.transform } }.AddComponent<MarketToolBuy>();
		MarketToolBuy rush = new GameObject("Buy") { transform = { parent = new GameObject("t001") { transform = { parent = list.transform } }.transform } }.AddComponent<MarketToolBuy>();
		Engine.Step();

		box.ToolBuy();
		rush.ToolBuy();
		// Box 1000 and die-rush 1500 coins (MarketToolDataList).
		Assert.Equal(500, info.GetCoinCount());
		Assert.True(root.transform.GetChild(0).gameObject.activeSelf);
		ServiceFactory f = Reload();
		Assert.Equal(root.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text, f.GetToolService().GetActiveMyseriousBox().desc);
		Assert.Equal(1, f.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH));
		// Too few coins for another: nothing is added.
		rush.ToolBuy();
		Assert.Equal(1, f.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH));
		Assert.Equal(500, f.GetUserInfoService().GetCoinCount());
	}

	[Fact]
	public void CardMarketDrawsOneAndFiveForCoinsAndDiamonds()
	{
		IUserInfoService info = FreshSave().GetUserInfoService();
		ICardService cards = ServiceFactory.SharedFactory.GetCardService();
		info.AddFreeCoinCardCount(-info.GetFreeCoinCardCount(), true);
		info.AddFreeDiamondCardCount(-info.GetFreeDiamondCardCount(), true);
		info.AddCoinCount(30000 - info.GetCoinCount());
		info.AddDiamondCount(600 - info.GetDiamondCount());
		MarketCardController market = Fresh.Tree("MarketCard", null, 4, 4).AddComponent<MarketCardController>();
		Engine.Step();
		int count = cards.GetAllCards().Count;

		market.FreeCoinCardButtonClick();
		market.CostTenTimeCoinCardButtonClick();
		market.FreeDiamondCardButtonClick();
		market.CostTenTimeDiamondCardButtonClick();
		Assert.Equal(count + 12, cards.GetAllCards().Count);
		Assert.Equal(0, info.GetCoinCount());
		Assert.Equal(0, info.GetDiamondCount());
		// A free draw costs nothing.
		info.AddFreeCoinCardCount(1, true);
		market.FreeCoinCardButtonClick();
		Assert.Equal(count + 13, Reload().GetCardService().GetAllCards().Count);
		Assert.Equal(0, ServiceFactory.SharedFactory.GetUserInfoService().GetFreeCoinCardCount());
	}

	[Fact]
	public void PetMarketDrawsAPetForCoinsAndAFreeDiamondDraw()
	{
		IUserInfoService info = FreshSave().GetUserInfoService();
		IPetService pets = ServiceFactory.SharedFactory.GetPetDataService();
		info.AddCoinCount(18888 - info.GetCoinCount());
		info.AddFreeDiamondPetCount(1 - info.GetFreeDiamondPetCount(), true);
		GameObject page = Fresh.Tree("MarketPet", null, 11, 3);
		for (int i = 0; i < 4; i++) page.transform.GetChild(1).GetChild(i).gameObject.AddComponent<MyButton>();
		MarketPetController market = page.AddComponent<MarketPetController>();
		Engine.Step();
		int levels = PetLevels(pets);

		market.CostCoinPetButtonClick();
		market.FreeDiamondPetButtonClick();
		Assert.Equal(levels + 2, PetLevels(Reload().GetPetDataService()));
		Assert.Equal(0, ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount());
		Assert.Equal(0, ServiceFactory.SharedFactory.GetUserInfoService().GetFreeDiamondPetCount());
		Assert.Equal("CostDiamondPetButtonClick", page.transform.GetChild(1).GetChild(3).GetComponent<MyButton>().onClickName);
	}

	[Fact]
	public void DiamondsBuyTheFirstCoinPack()
	{
		IUserInfoService info = FreshSave().GetUserInfoService();
		info.AddDiamondCount(30 - info.GetDiamondCount());
		int coins = info.GetCoinCount();
		GameObject button = new GameObject("Button") { transform = { parent = new GameObject("0").transform } };
		button.AddComponent<MarketCoinBuy>();
		Engine.Step();
		button.SendMessage("Click");
		button.SendMessage("Click");
		Assert.Equal(10, info.GetDiamondCount());
		Assert.Equal(coins + 1000, Reload().GetUserInfoService().GetCoinCount());
	}

	[Fact]
	public void BadgeLevelUpPageConfirmsTheNextBadgeAndUnlocksTheSecondSlot()
	{
		ServiceFactory f = FreshSave();
		GameObject audio = new GameObject("UIAudioController");
		audio.AddComponent<UIAudioController>().badgeUpgradeAudio = audio.AddComponent<AudioSource>();
		Fresh.Tree("huizhangLevelUpEffect", null, 1, 1);
		// Child 0 holds the message (a label under it), the two badge sprites and the sure button.
		GameObject page = new GameObject("UpdateBadgeLevelPage");
		GameObject panel = Fresh.Tree("0", page, 1, 0);
		Fresh.Tree("0", Fresh.Tree("Message", panel, 0, 0), 1, 0);
		for (int i = 0; i < 2; i++) new GameObject("Badge") { transform = { parent = panel.transform } }.AddComponent<UISprite>();
		Fresh.Tree("Sure", panel, 0, 0);
		page.AddComponent<UpdateBadgeLevelPageController>();
		Engine.Step();
		Assert.False(f.GetLineUpService().GetSlotStatusIsUnLock(1));

		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_UPDATE_BADGE_PAGE_SHOW);
		Assert.Equal("huizhang_1", panel.transform.GetChild(2).GetComponent<UISprite>().spriteName);
		page.SendMessage("UpdateBadgeLevel");
		Assert.False(panel.activeSelf);
		f = Reload();
		Assert.Equal(1, f.GetBadgeService().GetBadgeLevel());
		Assert.True(f.GetLineUpService().GetSlotStatusIsUnLock(1));
	}
}
