/*
 * Checks the game's data tables, skills and text assets through ServiceFactory.SharedFactory and
 * through services built directly, each test on a new empty save folder from FreshSave. The skill
 * tests first strip the save down with LineUpOnly, so only one chosen character's skills are in
 * play when SetAllGameSkillList gathers them.
 */
namespace GameTests;

using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

public class DataTests
{
	static void FreshSave()
	{
		UnityEngine.Engine.Reset();
		// The folder is named by a GUID in N format (32 hex digits, no hyphens), so no test reads
		// another's save.
		UnityEngine.Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "data-" + Guid.NewGuid().ToString("N"));
	}

	// As TestallSkillzll does: no box, one card of the character alone in the lineup, skills cleared.
	static void LineUpOnly(int characterId)
	{
		ServiceFactory f = ServiceFactory.SharedFactory;
		f.GetToolService().UseMyseriousBox();
		f.GetCardService().RemoveCards(new List<Card>(f.GetCardService().GetAllCards()));
		f.GetCardService().ResetCardID();
		// After ResetCardID, the new card (level 2, 2 stars) is expected to take id 1, the only
		// lineup member SetTeamLineup names; -1 fills the other slots.
		f.GetCardService().CreateTargetCard(characterId, 2, 2);
		f.GetLineUpService().SetTeamLineup(1, -1, -1, -1);
		f.GetSkillService().ClearSkillList();
	}

	/// <summary>
	/// Worked values: 3 stars top out at level 40, and 5 stars start at level 10 from 2 stars. At
	/// level 80, the top of 5 stars, no next level exists, which the service gives as -1, yet such
	/// a card still feeds 429336 exp for 23875 coins. The last draw probability must be 100.
	/// </summary>
	[Fact]
	public void CardTablesMatchTheProjectsOwnCheck()
	{
		FreshSave();
		IGameDataService data = ServiceFactory.SharedFactory.GetGameDataService();
		Assert.Equal(40, data.GetTopLevelForStar(3));
		Assert.Equal(10, data.GetStartLevelForStar(5));
		Assert.Equal(2, data.GetStartStarForStar(5));
		Assert.Equal(1200, data.GetExpForNextCardLevel(2, 1));
		Assert.Equal(11610, data.GetExpForNextCardLevel(2, 10));
		Assert.Equal(53200, data.GetExpForNextCardLevel(5, 79));
		Assert.Equal(-1, data.GetExpForNextCardLevel(5, 80));
		Assert.Equal(429336, data.GetExpOfFeedCard(5, 80));
		Assert.Equal(23875, data.GetCostOfFeedCard(5, 80));
		Assert.Equal(20f, data.GetCardScoreMultiplier(5, 80, 1), 3);
		float[] draw = data.GetBuyCardCoinProbability();
		Assert.Equal(100f, draw[draw.Length - 1]);
	}

	/// <summary>
	/// Character 1 alone adds exactly 1 to the double-coin tool's duration. Character 0 alone gives
	/// a 0.05 end-of-run score percent, compared to 3 decimal places.
	/// </summary>
	[Fact]
	public void LineupCardSkillsRaiseToolTimeAndScore()
	{
		FreshSave();
		ServiceFactory f = ServiceFactory.SharedFactory;
		LineUpOnly(1);
		float before = f.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);
		f.GetSkillService().SetAllGameSkillList();
		Assert.Equal(1f, f.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN) - before);

		LineUpOnly(0);
		f.GetSkillService().SetAllGameSkillList();
		Assert.Equal(0.05f, f.GetSkillService().GetPostGameMultiplierDelta().gameOverScorepercent, 3);
	}

	/// <summary>
	/// Box index 5 is the sixth box. Using it after the skills are gathered sets the die rush flag,
	/// and the next SetAllGameSkillList clears it, so the flag lasts one run.
	/// </summary>
	[Fact]
	public void MysteryBoxSixGivesAFreeDieRushForTheRun()
	{
		FreshSave();
		ServiceFactory f = ServiceFactory.SharedFactory;
		LineUpOnly(1);
		f.GetToolService().BuyMyseriousBoxIndex(5);
		f.GetSkillService().SetAllGameSkillList();
		f.GetToolService().UseMyseriousBox();
		Assert.True(f.GetSkillService().GetIfcanDierushFromMyserious());
		f.GetSkillService().SetAllGameSkillList();
		Assert.False(f.GetSkillService().GetIfcanDierushFromMyserious());
	}

	/// <summary>
	/// Services built with new load their text assets themselves, so these indexed entries and
	/// counts check both the assets' contents and their order.
	/// </summary>
	[Fact]
	public void TextAssetsLoadThroughTheServices()
	{
		FreshSave();
		Assert.Equal(3, new CardService().GetDefaultCard().characterId);
		IList<ToolInGame> tools = new ToolService().GetAllToolsData();
		Assert.Equal(TOOL_TYPE.LIFE_RELAY, tools[7].toolType);
		Assert.Equal(9f, tools[0].toolData[0].value);
		Assert.Equal(4, ServiceFactory.SharedFactory.GetTaskService().GetBadgeTasks(4).Count);
		Assert.Equal(31, ServiceFactory.SharedFactory.GetSignInService().GetAllSignInPrize().Count);
		Assert.Equal("t003", MarketToolDataProvider.GetAllMarketToolData()[3].id);
		Assert.Equal(16, new TailService().GetAllTails().Count);
		Assert.Equal(20, new PetService().GetAllPets().Count);
	}
}
