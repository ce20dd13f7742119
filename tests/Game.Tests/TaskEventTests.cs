/*
 * Checks that reward codes credit coins, a card, a pet, a tail and tools to a fresh save, and that
 * tapping the pause page's cheat buttons in order completes the main task; the second test reuses
 * RunTests' setup and click helper.
 */
namespace GameTests;

// Imported inside the namespace, so xunit's Assert and System.IO's Path win over src's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TaskEventTests
{
	[Fact]
	public void RewardCodesGiveCoinsCardPetAndTail()
	{
		ServiceFactory sf = Fresh.Save();
		IRewardService reward = sf.GetRewardService();
		int coins = sf.GetUserInfoService().GetCoinCount();
		int cards = sf.GetCardService().GetAllCards().Count;
		reward.CollectReward("t008", 200);
		// CollectReward returns the new card's id here, which is used to look up its character.
		int card = reward.CollectReward("c2", 1);
		reward.CollectReward("p3", 1);
		reward.CollectReward("b2", 1);
		reward.CollectReward("t005", 2);
		Assert.Equal(coins + 200, sf.GetUserInfoService().GetCoinCount());
		// This runs before the c9 reward below adds its own card, so only c2's card is counted.
		Assert.Equal(cards + 1, sf.GetCardService().GetAllCards().Count);
		Assert.Equal(2, sf.GetCardService().GetCard(card).characterId);
		// A five-star character's card starts at its start star and level (CreateTargetCard takes the level first).
		Card shark = sf.GetCardService().GetCard(reward.CollectReward("c9", 1));
		Assert.Equal(sf.GetGameDataService().GetStartStarForStar(5), shark.star);
		Assert.Equal(sf.GetGameDataService().GetStartLevelForStar(5), shark.level);
		Assert.True(sf.GetPetDataService().GetPet(3).owned);
		Assert.True(sf.GetTailService().GetTail(2).isBought);
		// t005 is the bubble shield.
		Assert.Equal(2, sf.GetToolService().GetToolCount(TOOL_TYPE.SHIELD));
	}

	[Fact]
	public void ThePausePagesCheatTapsCompleteTheMainTask()
	{
		// Starts a normal run past the guide and returns once the player has control, so the pause
		// button is active.
		RunTests.Run(GameModeService.NORMAL_MODE);
		const string panel = "PlayingUI/Camera/PlayingUIPanel/";
		RunTests.Click(panel + "hud/Button");
		// 0101011
		foreach (char c in "0101011") RunTests.Click(panel + "pausePage/page/cheat" + c);
		ITaskService tasks = ServiceFactory.SharedFactory.GetTaskService();
		Task main = tasks.GetMainTasks();
		Assert.True(tasks.GetTaskIsComplete(main.id));
		// Completion also leaves the progress exactly at the target, not past it.
		Assert.Equal(main.targetCount, tasks.GetTaskProgressCurrentCount(main.id));
	}
}
