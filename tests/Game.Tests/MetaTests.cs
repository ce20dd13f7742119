namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;
using static GameTests.Fresh;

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
	public void ToolShopSellsAMysteryBoxAndADieRushForCoinsAndAToolForDiamonds()
	{
		IUserInfoService info = FreshSave().GetUserInfoService();
		info.AddCoinCount(3000 - info.GetCoinCount());
		HomeScene.Build("UI_0320_Final");
		Engine.Run(5);
		Click("UI Root/HomePage/HomeActive/HomeGotoToolBuy");
		const string page = "UI Root/ToolBuyPageController/ToolBuyPageContainer(Clone)/";
		Assert.Null(GameObject.Find(page + "MyseriousBoxPanel"));

		Click(page + "ToolList/t000/buy");
		Click(page + "ToolList/t001/buy");
		// Box 1000 and die-rush 1500 coins (MarketToolDataList).
		Assert.Equal(500, info.GetCoinCount());
		Assert.Equal("1", GameObject.Find(page + "ToolList/t001/count/label").GetComponent<UILabel>().text);
		string desc = GameObject.Find(page + "MyseriousBoxPanel/desc").GetComponent<UILabel>().text;
		ServiceFactory f = Reload();
		Assert.Equal(desc, f.GetToolService().GetActiveMyseriousBox().desc);
		Assert.Equal(1, f.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH));
		// Too few coins for another: nothing is added.
		Click(page + "ToolList/t001/buy");
		Assert.Equal(1, f.GetToolService().GetToolCount(TOOL_TYPE.DIE_RUSH));
		Assert.Equal(500, f.GetUserInfoService().GetCoinCount());
		// A diamond tool (5 diamonds): the home's diamond label shows what is left on the way back.
		f.GetUserInfoService().AddDiamondCount(10 - f.GetUserInfoService().GetDiamondCount());
		Click(page + "ToolList/t003/buy");
		Click("UI Root/NavigationController/Back");
		Assert.Equal("5", Label("UI Root/HomePage/HomeActive/TotalDiamond"));
	}
}
