/*
 * Each test opens a page from the home that Fresh's Home(true) sets up. It seeds coins, cards or
 * pets straight through the returned ServiceFactory, then drives the page with Click on full
 * object paths and reads its text with Label. Results are checked on both sides: in the services'
 * state, and in the labels, sprites and check marks the page shows after it refreshes. Most tests
 * end with GoHome and then assert that the page's container is gone, so a page that leaves objects
 * behind fails here.
 */
namespace GameTests;

// Imported inside the namespace, so xunit's Assert wins over src's own.
using System;
using System.Collections;
using UnityEngine;
using Xunit;
using static GameTests.Fresh;

// The power-up, tail, pet, book and card pages: opened from the home's buttons in the start's home level, built from
// the project's layouts, their jobs done through their own buttons.
public class CardPageTests
{
	/// <summary>
	/// Posts the navigation-show notification with NONE as the current step, then runs one frame,
	/// so the page containers are removed before the caller's Find checks run.
	/// </summary>
	static void GoHome()
	{
		Hashtable data = new Hashtable();
		data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.NONE);
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
		Engine.Step();
	}

	/// <summary>
	/// Worked prices: 1500 coins are added, and the shield's first tier costs 1000, leaving 500.
	/// The coin asserts assume the save starts with none. After the purchase the service reports
	/// level 1 while the label shows LV.2, one above it. The next tier's 2000 exceeds the 500 left,
	/// so the second click must leave both level and coins unchanged.
	/// </summary>
	[Fact]
	public void PowerUpPageUpgradesAToolForItsNextTiersPrice()
	{
		ServiceFactory sf = Home(true);
		sf.GetUserInfoService().AddCoinCount(1500);
		Click("UI Root/HomePage/HomeActive/HomeGoToBadgeToolUpgrade");
		const string row = "UI Root/ToolUpgradeController/ToolUpgradeContainer(Clone)/ToolUpgrade/Grid/0/";
		Assert.Equal("护盾", Label(row + "name"));
		Assert.Equal("LV.1", Label(row + "level"));
		Assert.Equal("1000", Label(row + "price"));

		Click(row + "upgrade");
		Assert.Equal(1, sf.GetToolService().GetToolLevel(TOOL_TYPE.SHIELD));
		Assert.Equal(500, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal("LV.2", Label(row + "level"));
		Assert.Equal("2000", Label(row + "price"));
		// Too few coins for the next tier: nothing changes.
		Click(row + "upgrade");
		Assert.Equal(1, sf.GetToolService().GetToolLevel(TOOL_TYPE.SHIELD));
		Assert.Equal(500, sf.GetUserInfoService().GetCoinCount());
		GoHome();
		Assert.Null(GameObject.Find("ToolUpgradeContainer(Clone)"));
	}

	/// <summary>
	/// Grid child 1 is matched to GetAllTails()[1], so the list must follow the service's order.
	/// One upgrade takes the bought tail to level 2, which means a bought tail starts at level 1.
	/// The coins left are 100000 minus the label's buy price minus
	/// GetCostForNextTailLevel(topLevel, 2).
	/// </summary>
	[Fact]
	public void TailPageBuysUpgradesAndWearsTheChosenTail()
	{
		ServiceFactory sf = Home(true);
		sf.GetUserInfoService().AddCoinCount(100000);
		Click("UI Root/HomePage/HomeActive/HomeGoToTail");
		const string page = "UI Root/TailPageActiveController/TailPageContainer(Clone)/";
		Tail tail = sf.GetTailService().GetAllTails()[1];
		Click(page + "List/Grid/1");
		Assert.Equal(tail.name, Label(page + "Info/nameBack/name"));
		int price = int.Parse(Label(page + "Info/buy/price"));

		Click(page + "Info/buy");
		Click(page + "Info/upgrade");
		Click(page + "Info/equip");
		// Fetched again by id after the clicks, so the asserts read the service's current record
		// of the tail.
		tail = sf.GetTailService().GetTail(tail.id);
		Assert.True(tail.isBought);
		Assert.Equal(2, tail.level);
		Assert.Equal(tail.id, sf.GetTailService().GetUsedTail().id);
		IGameDataService data = sf.GetGameDataService();
		Assert.Equal(100000 - price - data.GetCostForNextTailLevel(tail.topLevel, 2), sf.GetUserInfoService().GetCoinCount());
		Assert.Equal("2", Label(page + "Info/level"));
		Assert.True(GameObject.Find(page + "List/Grid/1/check").activeSelf);
		Assert.Null(GameObject.Find(page + "Info/equip"));
		GoHome();
		Assert.Null(GameObject.Find("TailPageContainer(Clone)"));
		Assert.Null(GameObject.Find("UI Root/TailParticle"));
	}

	/// <summary>
	/// Before the page opens, the badge is raised to at least 3 and pet 4 is bought through the
	/// service. The level-up cost is read from the page's own label, so the checks are that exactly
	/// that sum is taken and that the level label reads the new level over GetPetTopLevelForQuality
	/// of the pet's quality.
	/// </summary>
	[Fact]
	public void PetPageUpgradesAndEquipsAPetAndItsBookShowsOne()
	{
		ServiceFactory sf = Home(true);
		while (sf.GetBadgeService().GetBadgeLevel() < 3) sf.GetBadgeService().UpdateToNextBadge();
		IPetService pets = sf.GetPetDataService();
		Pet pet = pets.GetAllPets()[4];
		pets.BuyTargetPet(pet.id);
		int level = pets.GetPet(pet.id).level;
		sf.GetUserInfoService().AddCoinCount(100000);
		Click("UI Root/HomePage/HomeActive/HomeGotoPet");
		const string page = "UI Root/PetPageActiveController/PetPageContainer(Clone)/";
		Click(page + "Bag/Grid/" + pet.id);
		Assert.Equal(pet.name, Label(page + "Info/name"));
		int cost = int.Parse(Label(page + "Info/levelUp/price"));

		Click(page + "Info/levelUp");
		Click(page + "Info/equip");
		Assert.Equal(level + 1, pets.GetPet(pet.id).level);
		Assert.Equal(pet.id, pets.GetUsedPet().id);
		Assert.Equal(100000 - cost, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal((level + 1) + "/" + sf.GetGameDataService().GetPetTopLevelForQuality(pet.quality), Label(page + "Info/level"));
		Assert.True(GameObject.Find(page + "Bag/Grid/" + pet.id + "/check").activeSelf);

		// The book: pet 4 is the first of the B group.
		Click(page + "Buttons/book");
		// Opening the book replaces the pet page: the pet container is gone before the book's
		// container is searched.
		Assert.Null(GameObject.Find("PetPageContainer(Clone)"));
		const string book = "UI Root/PetBookPageActiveController/PetBookContainer(Clone)/";
		Assert.Equal(pet.name, Label(book + "List/Grid/B/0/name"));
		Click(book + "List/Grid/B/0");
		Assert.Equal(pet.name, Label(book + "BookPage/pet/book/name"));
		// The quality sprite's name carries the pet's group letter, here B.
		Assert.Equal("chongwutujian_B", GameObject.Find(book + "BookPage/pet/book/quality").GetComponent<UISprite>().spriteName);
		Click(book + "BookPage/pet/close");
		Assert.Null(GameObject.Find(book + "BookPage/pet"));
	}

	[Fact]
	public void CharacterBookShowsACardsTopStarInfo()
	{
		ServiceFactory sf = Home(true);
		Click("UI Root/HomePage/HomeActive/HomeGoToPlayerBook");
		const string book = "UI Root/PlayerBookPageController/PlayerBookPageContainer(Clone)/";
		// Character 6 (企鹅) is the first four-star card; it tops out at 4 stars.
		Assert.Equal("企鹅", Label(book + "List/Grid/star4/0/name"));
		Click(book + "List/Grid/star4/0");
		Assert.Equal("企鹅", Label(book + "BookPage/player/book/name"));
		IGameDataService data = sf.GetGameDataService();
		// The label must show the multiplier at the top level of 4 stars for character 6, rounded
		// to one decimal by f1.
		Assert.Equal(data.GetCardScoreMultiplier(4, data.GetTopLevelForStar(4), 6).ToString("f1"), Label(book + "BookPage/player/book/multiplier"));
		// The page holds one child per star under stars, and the skill text must span more than
		// one line.
		Assert.Equal(4, GameObject.Find(book + "BookPage/player/book/stars").transform.childCount);
		Assert.Contains("\n", Label(book + "BookPage/player/book/skill/desc"));
		Click(book + "BookPage/player/close");
		Assert.Null(GameObject.Find(book + "BookPage/player"));
		GoHome();
		Assert.Null(GameObject.Find("PlayerBookPageContainer(Clone)"));
	}
	/// <summary>
	/// Unlike the other pages, the card page sits at a fixed path with no (Clone) container, so
	/// after GoHome the whole path must be gone.
	/// </summary>
	const string CardPage = "UI Root/PlayerPageController/PlayerPage/";

	/// <summary>
	/// CreateTargetCard takes character, level and star and returns the new card's id. The target
	/// is character 1 at level 1 with 2 stars, and the food is character 2 with the same level and
	/// stars. The price label must equal GetCostOfFeedCard(2, 1), the food's star then level.
	/// Feeding may level the target up, so the check accepts either more exp or a level above 1.
	/// </summary>
	[Fact]
	public void CardPageFeedsAChosenCardToTheSelectedOneForItsPrice()
	{
		ServiceFactory sf = Home(true);
		ICardService cards = sf.GetCardService();
		Card target = cards.GetCard(cards.CreateTargetCard(1, 1, 2));
		int exp = target.exp;
		int food = cards.CreateTargetCard(2, 1, 2);
		sf.GetUserInfoService().AddCoinCount(100000);
		Click("UI Root/HomePage/HomeActive/HomeGoToPlayer");
		Assert.Equal("Lv.1", Label(CardPage + "Main/Scroll/Bag/0/" + target.id + "/level"));
		Click(CardPage + "Main/Scroll/Bag/0/" + target.id);

		// The upgrade button sets the shared bag status to UPGRADE, so the next bag click picks
		// food instead of selecting a card; Confirm sets the status back to NORMAL.
		Click(CardPage + "Main/Upgrade/UpgradeButton");
		Assert.Equal(BagStatus.UPGRADE, GeneralControler.bagStatus);
		Click(CardPage + "Main/Scroll/Bag/0/" + food);
		int cost = sf.GetGameDataService().GetCostOfFeedCard(2, 1);
		Assert.Equal(cost.ToString(), Label(CardPage + "DownSlid/Panel/Price/Coin"));
		Click(CardPage + "DownSlid/Panel/Confirm");
		Assert.Null(cards.GetCard(food));
		Assert.True(cards.GetCard(target.id).exp > exp || cards.GetCard(target.id).level > 1);
		Assert.Equal(100000 - cost, sf.GetUserInfoService().GetCoinCount());
		Assert.Equal(BagStatus.NORMAL, GeneralControler.bagStatus);
		Assert.Null(GameObject.Find(CardPage + "Main/Scroll/Bag/0/" + food));
		GoHome();
		Assert.Null(GameObject.Find(CardPage));
	}

	/// <summary>
	/// The evolving card is at the top level of its star, and the material is a second card of the
	/// same character. Slot -1 in the pair is the empty material slot. Clicking it opens the list,
	/// whose rows need one more frame before Find can see them. Picking a row closes the list and
	/// puts that card into the pair. After Confirm, 150 frames let the evolution finish, raising
	/// the card from 2 to 3 stars.
	/// </summary>
	[Fact]
	public void CardPageEvolvesTheSelectedCardWithAPickedMaterial()
	{
		ServiceFactory sf = Home(true);
		ICardService cards = sf.GetCardService();
		// Character 4 tops out at 3 stars; the card is at the top level of its 2 stars.
		int card = cards.CreateTargetCard(4, sf.GetGameDataService().GetTopLevelForStar(2), 2);
		int material = cards.CreateTargetCard(4, 1, 2);
		Click("UI Root/HomePage/HomeActive/HomeGoToPlayer");
		Click(CardPage + "Main/Scroll/Bag/0/" + card);
		// Clicking a bag card also makes it the default card.
		Assert.Equal(card, cards.GetDefaultCard().id);

		Click(CardPage + "Main/Upgrade/EvolutionButton");
		const string pair = CardPage + "Main/Evolution/EvolutionBag/Cards/";
		Assert.Equal(cards.GetCard(card).level.ToString(), Label(pair + card + "/card/level"));
		Click(pair + "-1");
		Engine.Step();
		const string list = CardPage + "EvolutionList/Panel/Scroll/List/PlayerRow(Clone)/";
		Assert.Equal("海马", Label(list + material + "/name"));
		Click(list + material + "/select");
		Assert.Null(GameObject.Find(CardPage + "EvolutionList/Panel"));
		Assert.NotNull(GameObject.Find(pair + material));

		Click(CardPage + "Main/Upgrade/Evolving/Confirm");
		Engine.Run(150);
		Assert.Equal(3, cards.GetCard(card).star);
		Assert.Null(cards.GetCard(material));
		Assert.Equal(BagStatus.NORMAL, GeneralControler.bagStatus);
		Assert.NotNull(GameObject.Find(CardPage + "Main/Scroll/Bag"));
	}
}
