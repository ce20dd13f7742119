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
	public void EvolvingACardRaisesItsStarAndEatsTheMaterial()
	{
		ICardService cards = FreshSave().GetCardService();
		int top = ServiceFactory.SharedFactory.GetGameDataService().GetTopLevelForStar(2);
		// Character 4 tops out at 3 stars.
		int card = cards.CreateTargetCard(4, top, 2);
		int material = cards.CreateTargetCard(4, 1, 2);
		int other = cards.CreateTargetCard(5, 1, 2);
		Assert.False(cards.GoToNextStage(card, other));
		Assert.True(cards.GoToNextStage(card, material));
		cards = Reload().GetCardService();
		Assert.Equal(3, cards.GetCard(card).star);
		Assert.Null(cards.GetCard(material));
		Assert.NotNull(cards.GetCard(other));
	}

	[Fact]
	public void PetIsUpgradedAndEquipped()
	{
		ServiceFactory f = FreshSave();
		IPetService pets = f.GetPetDataService();
		Pet pet = pets.GetAllPets()[1];
		pets.BuyTargetPet(pet.id);
		pets.SetDefaultPet(pet.id);
		int level = pets.GetPet(pet.id).level;
		// As PetPageInfo's upgrade and equip buttons do, on the pet in the centre.
		pets.UpgradePet(pets.GetDefaultPet().id);
		pets.UsePet(pets.GetDefaultPet().id);
		pets = Reload().GetPetDataService();
		Assert.Equal(level + 1, pets.GetPet(pet.id).level);
		Assert.Equal(pet.id, pets.GetUsedPet().id);
	}

	[Fact]
	public void TailIsBoughtUpgradedAndWorn()
	{
		ServiceFactory f = FreshSave();
		ITailService tails = f.GetTailService();
		Tail tail = tails.GetAllTails()[1];
		int level = tail.level;
		Assert.False(tail.isBought);
		// As TailPageActiveController's buy, upgrade and wear buttons do.
		tails.BuyTail(tail.id);
		tails.UpgradeTail(tail.id);
		tails.UseTail(tail.id);
		tails = Reload().GetTailService();
		Assert.True(tails.GetTail(tail.id).isBought);
		Assert.Equal(level + 1, tails.GetTail(tail.id).level);
		Assert.Equal(tail.id, tails.GetUsedTail().id);
	}

	[Fact]
	public void PowerUpRowUpgradesItsToolForTheNextTiersPrice()
	{
		ServiceFactory f = FreshSave();
		GameObject audio = new GameObject("UIAudioController");
		audio.AddComponent<UIAudioController>().toolUpgradeAudio = audio.AddComponent<AudioSource>();
		// Row "0" is the first tool; its children 0-12 are the labels, 6 the price sprite, 7 the bar.
		GameObject row = new GameObject("0");
		for (int i = 0; i < 13; i++)
		{
			GameObject c = new GameObject(i.ToString()) { transform = { parent = row.transform } };
			if (i == 6) c.AddComponent<UISprite>(); else c.AddComponent<UILabel>();
		}
		ToolSelfUpdate update = row.AddComponent<ToolSelfUpdate>();
		Engine.Step();
		ToolInGame tool = f.GetToolService().GetAllToolsData()[0];
		f.GetUserInfoService().AddCoinCount(100000);
		f.GetUserInfoService().AddDiamondCount(100000);

		update.UpdateButtonClick();
		Assert.Equal(1, f.GetToolService().GetToolLevel(tool.toolType));
		int spent = tool.toolData[1].costType == 0 ? 100000 - f.GetUserInfoService().GetCoinCount() : 100000 - f.GetUserInfoService().GetDiamondCount();
		Assert.Equal(tool.toolData[1].price, spent);
		Assert.Equal("LV.2", row.transform.GetChild(1).GetComponent<UILabel>().text);
		Assert.Equal(1, Reload().GetToolService().GetToolLevel(tool.toolType));
	}
}
