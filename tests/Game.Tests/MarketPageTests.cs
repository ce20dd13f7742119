/*
 * Walks each market page from a new home. It opens the page by its home button or a navigation
 * notification and checks row labels. It buys by clicks, then checks the save's counts and the pay
 * panels. Find asserts that its path exists, so a missing object fails with that path. Back checks
 * both the navigation state and the emptied market controller, so every test ends with its page
 * closed.
 */
namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections;
using UnityEngine;
using Xunit;
using static GameTests.Fresh;

// The markets as the start joins them: the home level, the pages loaded from their layouts, their own buttons.
public class MarketPageTests
{
	const string Markets = "UI Root/MarketActiveControler/";

	static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		Assert.True(go != null, path);
		return go;
	}

	/// <summary>
	/// Opens a page without its home button: the step goes under CURRENT_NAVIGATION_KEY as the
	/// page-show data, and the frame after lets the page load.
	/// </summary>
	static void GoTo(NavigationStep step)
	{
		Hashtable data = new Hashtable();
		data.Add(NavigationController.CURRENT_NAVIGATION_KEY, step);
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
		Engine.Step();
	}

	static void Back()
	{
		Click("UI Root/NavigationController/Back");
		Assert.Equal(NavigationStep.NONE, NavigationController.GetCurrentNavigationStatus().navigationStep);
		Assert.Equal(0, Find("UI Root/MarketActiveControler").transform.childCount);
	}

	[Fact]
	public void CoinMarketBuysCoinPacksWithDiamonds()
	{
		IUserInfoService info = Home(false).GetUserInfoService();
		// 70 diamonds pay for packs 0 and 1 exactly. Both bought leave 0 diamonds and add 1000 +
		// 2888 coins.
		info.AddDiamondCount(70);
		int coins = info.GetCoinCount();
		Click("UI Root/HomePage/HomeActive/HomeGotoCoinMarket");
		Engine.Step();
		string list = Markets + "MarketCoinContainer(Clone)/1-CoinMarket/list/";
		// Row 5 stands as a sample that the list's price and value labels are filled.
		Assert.Equal("1200", Label(list + "5/info/price"));
		Assert.Equal("83888", Label(list + "5/info/value"));

		Click(list + "0/buy");
		Click(list + "1/buy");
		Assert.Equal(0, info.GetDiamondCount());
		Assert.Equal(coins + 1000 + 2888, info.GetCoinCount());
		// The second pay-success panel tells of the second pack.
		Transform panel = Find("UI Root/PayorController/3-PaySuccessPanel(Clone)/main/icon").transform;
		Assert.Equal("jinbi2", panel.GetComponent<UISprite>().spriteName);
		Assert.Equal("2888", panel.GetChild(1).GetComponent<UILabel>().text);
		Click("UI Root/PayorController/3-PaySuccessPanel(Clone)/main/close");
		// Close removes the panel, so a search by its name alone finds nothing.
		Assert.Null(GameObject.Find("3-PaySuccessPanel(Clone)"));
		// Out of diamonds: the shortage panel, and nothing is bought.
		Click(list + "0/buy");
		// The payor's child 1 is expected to be the diamond shortage panel. This depends on the
		// prefab's child order.
		Assert.True(Find("UI Root/PayorController").transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(coins + 1000 + 2888, info.GetCoinCount());
		Back();
	}

	[Fact]
	public void StaminaMarketBuysStaminaWithDiamonds()
	{
		IUserInfoService info = Home(false).GetUserInfoService();
		// 15 diamonds are exactly pack 0's price, and pack 0 gives 5 stamina.
		info.AddDiamondCount(15);
		int stamina = info.GetStrengthCount();
		Click("UI Root/HomePage/HomeActive/HomeGotoStaminaMarket");
		Engine.Step();
		string list = Markets + "MarketStaminaContainer(Clone)/3-StaminaMarket/list/";
		Assert.Equal("500", Label(list + "5/info/price"));
		Assert.Equal("200", Label(list + "5/info/value"));

		Click(list + "0/buy");
		Assert.Equal(0, info.GetDiamondCount());
		Assert.Equal(stamina + 5, info.GetStrengthCount());
		Assert.Equal("tili1", Find("3-PaySuccessPanel(Clone)/main/icon").GetComponent<UISprite>().spriteName);
		Back();
	}

	[Fact]
	public void DiamondPackIsPaidOnlyWhenTheBillingAnswersPaid()
	{
		IUserInfoService info = Home(false).GetUserInfoService();
		Click("UI Root/HomePage/HomeActive/HomeGotoDiamondMarket");
		Engine.Step();
		string list = Markets + "MarketDiamondContainer(Clone)/2-DiamondMarket/list/";
		Assert.Equal("20", Label(list + "5/info/price"));
		Assert.Equal("288", Label(list + "5/info/value"));

		// The billing stand-in answers unpaid: nothing is given, and a late success pays nothing either.
		Click(list + "1/buy");
		Engine.Step();
		// This success comes after the billing answer, with no pending purchase, so it gives
		// nothing.
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_SDK_PAY_SUCCESS);
		Assert.Equal(0, info.GetDiamondCount());
		// A test's own answer, paid, before the stand-in's: only the pack clicked is given.
		UICamera.Notify(Find(list + "1/buy"), "OnClick", null);
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_SDK_PAY_SUCCESS);
		Engine.Step();
		Assert.Equal(68, info.GetDiamondCount());
		Assert.Equal("zuanshi2", Find("3-PaySuccessPanel(Clone)/main/icon").GetComponent<UISprite>().spriteName);
		Back();
	}

	[Fact]
	public void CardMarketDrawsAFreeCardAndFiveForCoins()
	{
		ServiceFactory sf = Home(false);
		IUserInfoService info = sf.GetUserInfoService();
		int cards = sf.GetCardService().GetAllCards().Count;
		Click("UI Root/HomePage/HomeActive/HomeGotoCardMarket");
		Engine.Step();
		string buttons = Markets + "MarketCardContainer(Clone)/4-CardMarket/buttons/";
		// The home gave the day's free coin draw.
		Assert.Equal("1", Label(buttons + "coinOnce/free"));
		Assert.Equal("免费", Label(buttons + "coinOnce/price/value"));
		// The five-draw price is five single coin prices, computed from the service.
		Assert.Equal((info.GetCostCoinCardPrice() * 5).ToString(), Label(buttons + "coinFive/price/value"));

		Click(buttons + "coinOnce");
		Assert.Equal(cards + 1, sf.GetCardService().GetAllCards().Count);
		Assert.Equal(0, info.GetFreeCoinCardCount());
		// With the free draw spent, the single button shows the coin price.
		Assert.Equal(info.GetCostCoinCardPrice().ToString(), Label(buttons + "coinOnce/price/value"));
		string page = "UI Root/BuyCardPageController/BuyCardPageContainer(Clone)/";
		Transform drawn = Find(page + "cards").transform;
		Assert.Equal(1, drawn.childCount);
		Assert.NotEqual("", drawn.GetChild(0).GetChild(0).GetComponent<UILabel>().text);
		// 70 frames let the draw page settle before its buttons are clicked.
		Engine.Run(70);
		Click(page + "ensure");
		Assert.Null(GameObject.Find("BuyCardPageContainer(Clone)"));

		// Sets coins to exactly five draws' price, so after the five-draw 0 coins remain.
		info.AddCoinCount(info.GetCostCoinCardPrice() * 5 - info.GetCoinCount());
		Click(buttons + "coinFive");
		Assert.Equal(cards + 6, sf.GetCardService().GetAllCards().Count);
		Assert.Equal(0, info.GetCoinCount());
		Assert.Equal(5, Find(page + "cards").transform.childCount);
		Engine.Run(70);
		// Draw again: no coins left, the shortage panel.
		Click(page + "continue/1");
		// Child 0 of the payor is expected to be the coin shortage panel. The card count stays at
		// cards + 6.
		Assert.True(Find("UI Root/PayorController").transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal(cards + 6, sf.GetCardService().GetAllCards().Count);
		Click(page + "ensure");
		Back();
	}

	[Fact]
	public void PetMarketDrawsAPetForCoinsAndAFreeDiamondDraw()
	{
		ServiceFactory sf = Home(false);
		IUserInfoService info = sf.GetUserInfoService();
		// Coins are set to one coin draw's price and free coin draws to 0, so the coin draw pays
		// and leaves 0 coins. Free diamond draws are set to 1.
		info.AddCoinCount(info.GetCostCoinPetPrice() - info.GetCoinCount());
		info.AddFreeCoinPetCount(-info.GetFreeCoinPetCount(), true);
		info.AddFreeDiamondPetCount(1 - info.GetFreeDiamondPetCount(), true);
		// The sum of owned pet levels counts draws: the two draws are expected to raise it by 2.
		int levels = PetLevels(sf.GetPetDataService());
		GoTo(NavigationStep.PET_MARKET);
		string market = Markets + "MarketPetContainer(Clone)/5-PetMarket/";
		Assert.Equal("18888", Label(market + "texts/coinPrice"));
		Assert.Equal("免费", Label(market + "texts/diamondPrice"));
		Assert.Equal("1", Label(market + "texts/diamondFreeCount"));

		Click(market + "buttons/coinDraw");
		Assert.Equal(0, info.GetCoinCount());
		Transform drawn = Find("UI Root/BuyCardPageController/BuyCardPageContainer(Clone)/cards").transform;
		Assert.NotEqual("", drawn.GetChild(0).GetChild(5).GetComponent<UILabel>().text);
		Engine.Run(70);
		Click(market + "buttons/diamondDraw");
		Assert.Equal(levels + 2, PetLevels(sf.GetPetDataService()));
		Assert.Equal(0, info.GetFreeDiamondPetCount());
		// The free draw is spent: the button pays diamonds now.
		Assert.Equal("688", Label(market + "texts/diamondPrice"));
		// After the free draw, the button's onClickName switches to the paid handler.
		Assert.Equal("CostDiamondPetButtonClick", Find(market + "buttons/diamondDraw").GetComponent<MyButton>().onClickName);
		Engine.Run(70);
		Click("UI Root/BuyCardPageController/BuyCardPageContainer(Clone)/ensure");
		Back();
	}

	/// <summary>
	/// Sums the level of each owned pet, skipping pets not owned.
	/// </summary>
	static int PetLevels(IPetService pets)
	{
		int sum = 0;
		foreach (Pet p in pets.GetAllPets()) if (p.owned) sum += p.level;
		return sum;
	}
}
