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
}
