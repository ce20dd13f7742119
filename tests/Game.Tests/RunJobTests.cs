/*
 * Drives two in-run features through RunTests.Run, which builds the home and run levels and
 * returns once the count-down has given control. The first test starts a flight, refuels it and
 * ends it with trigger pickups dropped on the player. The second finishes a badge challenge from
 * the pause page's taps. Each test checks the player's flags and the saved coin count.
 */
namespace GameTests;

using System;
using UnityEngine;
using Xunit;

public class RunJobTests
{
	// A trigger where the player swims, carrying the flight's trigger script T (no pattern lays
	// the flight's pieces yet).
	static T Pickup<T>(Player player) where T : Component
	{
		// The object is placed on the player with a trigger collider, so the next frames run the
		// attached script's trigger handling; each caller steps a few frames after placing it.
		GameObject o = new GameObject("pickup");
		o.transform.position = player.transform.position;
		o.AddComponent<BoxCollider>().isTrigger = true;
		return o.AddComponent<T>();
	}

	const string Panel = "PlayingUI/Camera/PlayingUIPanel/";

	[Fact]
	public void AFlightStartsTakesEnergyAndEnds()
	{
		Player player = RunTests.Run(GameModeService.NORMAL_MODE);
		Flightstarter starter = Pickup<Flightstarter>(player);
		Engine.Run(3);
		Assert.True(player.isFlight, "starter active " + starter.gameObject.activeSelf + " y " + player.transform.localPosition.y);
		Assert.False(starter.gameObject.activeSelf);
		Engine.Run(150);
		// The energy after 150 flying frames is kept so the FlyEnergy refill can be measured
		// against it. The 0.3 to 0.8 range checks that some energy was spent while the flight goes
		// on.
		float low = player.flightStatus.GetFlightEnergy();
		Assert.InRange(low, 0.3f, 0.8f);
		Assert.True(player.transform.localPosition.y > 5);
		Pickup<FlyEnergy>(player);
		Engine.Run(2);
		Assert.True(player.flightStatus.GetFlightEnergy() > low + 0.15f);
		Pickup<FlightEnd>(player);
		Engine.Run(2);
		Assert.False(player.isFlight);
		Engine.Run(90);
		// Once the flight has ended, 90 frames are allowed for the player to settle back to the
		// road's height, compared to two decimal places.
		Assert.Equal(player.getHeightAboveWaypoint(), player.transform.localPosition.y, 2);
	}

	[Fact]
	public void ABadgeChallengeWonFromThePausePagesTapsCreditsTheRunsCoins()
	{
		Player player = RunTests.Run(GameModeService.CHALLANGE_MODE);
		Engine.Run(200);
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		int coins = user.GetCoinCount();
		Assert.True(player.coin > 0);
		RunTests.Click(Panel + "hud/Button");
		// 0101100: the game's own tap code that completes the badge challenge's task.
		foreach (char c in "0101100") RunTests.Click(Panel + "pausePage/page/cheat" + c);
		// The count read before the taps plus the run's coins must equal the saved count, so the
		// win credits the run's coins exactly once.
		Assert.Equal(coins + player.coin, user.GetCoinCount());
		Assert.False(player.isControl);
		Assert.NotNull(GameObject.Find(Panel + "challengeSucceed/page"));
		Assert.Null(GameObject.Find(Panel + "challengeDefeat/page"));
	}
}
