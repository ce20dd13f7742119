/*
 * Checks the home level's widgets against the save. Each test builds the home with Fresh.Home or
 * Fresh.Save, then acts through clicks, direct service calls or posted notifications. It steps the
 * engine so handlers and coroutines run, then reads labels and child counts found by scene path.
 * The tests share the static NotificationCenter, ServiceFactory.SharedFactory and the scene, so
 * every test starts from a reset engine and a new save folder. The last test also starts its own
 * GameServer, and its finally block restores the console and stops the server whatever fails.
 */
namespace GameTests;

using System.Collections;
using UnityEngine;
using Xunit;
using static GameTests.Fresh;

// The home level's own widgets, put in by the start's HomeScene.Build as the level loads.
public class HomeLevelTests
{
	/// <summary>
	/// Path prefixes for GameObject.Find. Label calls GetComponent on what Find returns, so a wrong
	/// path fails with a null reference rather than an assert message.
	/// </summary>
	const string Active = "UI Root/HomePage/HomeActive/";
	const string Team = Active + "RolePanelContainer/RolePanel/";

	[Fact]
	public void CountsAndTeamShownFromTheSaveAndRefreshedByAReward()
	{
		// With false, the guide index is left as a new save has it.
		Home(false);
		IUserInfoService user = ServiceFactory.SharedFactory.GetUserInfoService();
		Assert.Equal(user.GetCoinCount().ToString(), Label(Active + "TotalCoin"));
		Assert.Equal(user.GetDiamondCount().ToString(), Label(Active + "TotalDiamond"));
		// The multiplier is shown with one decimal, so 3.5f reads "3.5" and the expected text is
		// formatted the same way.
		Assert.Equal(user.GetBaseScoreMultiplier().ToString("f1"), Label(Active + "TeamScore"));
		int[] lineup = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		Card first = ServiceFactory.SharedFactory.GetCardService().GetCard(lineup[0]);
		// Slot 0 shows the name from the player table, keyed by the first lineup card's
		// characterId, and "Lv." followed by that card's level.
		Assert.Equal((string)PlayerDataProvider.getPlayers()[first.characterId]["name"], Label(Team + "0/Name"));
		Assert.Equal("Lv." + first.level, Label(Team + "0/Level/Label"));

		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t008", 120);
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t009", 7);
		ServiceFactory.SharedFactory.GetRewardService().CollectReward("t010", 3);
		// The step lets the home refresh its widgets after the rewards, before their labels are
		// compared.
		Engine.Step();
		Assert.Equal(user.GetCoinCount().ToString(), Label(Active + "TotalCoin"));
		Assert.Equal("7", Label(Active + "TotalDiamond"));
		// Above the five drops the label shows the surplus, and five dots stay.
		Assert.Equal("+" + (user.GetStrengthCount() - 5), Label(Active + "TotalWater/WaterTime"));
		Assert.Equal(5, GameObject.Find(Active + "TotalWater/WaterPanel").transform.childCount);
	}

	[Fact]
	public void AClickedCardFromTheTeamListTakesTheSlot()
	{
		Home(false);
		// Slot 1 later shows characterId 5 and "Lv.3", so the first two arguments are those. The
		// returned id names the card's row in the list.
		int cardId = ServiceFactory.SharedFactory.GetCardService().CreateTargetCard(5, 3, 2);
		// Clicking slot 1 opens the player list for it. The header shows the 1-based slot number,
		// and the panel is at the origin while shown.
		Click(Team + "1");
		Assert.Equal("2", Label("UI Root/PlayerListController/PlayerListPanel/Header/SlotNumber"));
		Assert.Equal(Vector3.zero, GameObject.Find("UI Root/PlayerListController/PlayerListPanel").transform.localPosition);

		// The add button under the row with the card's id puts the card in slot 1. It updates that
		// slot's name and level and moves the panel away from the origin.
		Click("UI Root/PlayerListController/PlayerListPanel/Body/Scroll/List/PlayerRow(Clone)/" + cardId + "/add");
		Assert.Equal(cardId, ServiceFactory.SharedFactory.GetLineUpService().GetLineUp()[1]);
		Assert.Equal((string)PlayerDataProvider.getPlayers()[5]["name"], Label(Team + "1/Name"));
		Assert.Equal("Lv.3", Label(Team + "1/Level/Label"));
		Assert.NotEqual(Vector3.zero, GameObject.Find("UI Root/PlayerListController/PlayerListPanel").transform.localPosition);
	}

	[Fact]
	public void TheOnlyTeamMemberCannotBeTakenOutOfItsSlot()
	{
		Home(false);
		ILineUpService lineup = ServiceFactory.SharedFactory.GetLineUpService();
		// Emptying slots 1 and 2 with -1 leaves slot 0's card as the only member.
		lineup.ChangeToLineup(1, -1);
		lineup.ChangeToLineup(2, -1);
		int member = lineup.GetLineUp()[0];
		Click(Team + "0");
		// Clear is refused for the last member: the lineup keeps the card and a general pop shows
		// the refusal.
		Click("UI Root/PlayerListController/PlayerListPanel/Header/Clear");
		Assert.Equal(member, lineup.GetLineUp()[0]);
		Assert.Equal("至少得有一条鱼不可以取消哦", Label("UI Root/ConmonPop/GeneralPop/Label"));
		Click("UI Root/ConmonPop/GeneralPop/Close");
		Assert.Null(GameObject.Find("UI Root/ConmonPop/GeneralPop"));
	}

	[Fact]
	public void TheBadgeTaskRowShowsItsChallengeBallsAndTheTimeToTheNext()
	{
		Home(false);
		GameObject root = GameObject.Find("UI Root");
		// One full ball and a rate of 0.25 should show ball 0 at alpha 1 and ball 1 at alpha 0.25.
		UserInfoService.SharedUserInfoService.SetChallangeBallCount(1);
		UserInfoService.SharedUserInfoService.SetChallangeBallRate(0.25f);
		// As the badge page puts in the row of its first unfinished task, with its two balls.
		GameObject row = (GameObject)Object.Instantiate(Resources.Load("UI/UIPrefab/ActiveBadgeTaskRow"));
		row.transform.parent = root.transform;
		// The balls' parent is reached by child indexes, so a change to the row prefab's hierarchy
		// breaks this path.
		Transform balls = row.transform.GetChild(0).GetChild(3).GetChild(1);
		for (int i = 0; i < 2; i++) ((GameObject)Object.Instantiate(Resources.Load("UI/UIPrefab/ChallangeBall"))).transform.parent = balls;
		// The step sets up the new row and its balls before the notification is posted.
		Engine.Step();
		Hashtable data = new Hashtable();
		data.Add(BadgePageController.FIRST_UNCOMPLETE_TASK_ID_KEY, 3001);
		data.Add(BadgePageController.BADGE_TASK_IS_NEW_KEY, false);
		// Posting is handled within the call, so the alphas and the time label can be checked
		// without another step.
		NotificationCenter.DefaultCenter.PostNotification(null, NotificationConstant.UI_SHOW_CHALLANGE_BALL, data);
		Assert.Equal(1f, balls.GetChild(0).GetChild(2).GetComponent<IconCutOffBlendModifier>().alpha);
		Assert.Equal(0.25f, balls.GetChild(1).GetChild(2).GetComponent<IconCutOffBlendModifier>().alpha, 2);
		Assert.Equal("45", row.transform.Find("row/3-ChallangeMessage/time").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheLoadingScreenWaitsForTheEventListSoASilverBadgeHomeShowsTheDailyReminder()
	{
		// Port 0 lets the system pick a free port. JFSocket's static address and port are pointed
		// at this server.
		GameServer server = new GameServer(0);
		server.Start();
		JFSocket.serverIp = "127.0.0.1";
		JFSocket.serverPort = server.Port;
		// The console is captured so the test can check no "LogException" text is written while
		// the home loads.
		System.IO.TextWriter console = System.Console.Out;
		System.IO.StringWriter log = new System.IO.StringWriter();
		try
		{
			ServiceFactory sf = Fresh.Save();
			sf.GetBadgeService().UpdateToNextBadge();
			sf.GetBadgeService().UpdateToNextBadge();
			sf.GetGuideService().SetGuideIndex(-1);
			System.Console.SetOut(log);
			HomeScene.Build("UI_0320_Final");
			// After one step, the loading screen is still up while the event list is awaited.
			// StepUntil then gives it up to 500 frames, 10 ms apart.
			Engine.Step();
			Assert.NotNull(GameObject.Find("UI Root/UIPreLoader/LoadingScreen"));
			Fresh.StepUntil(() => GameObject.Find("UI Root/UIPreLoader/LoadingScreen") == null, 500);
			// One more step after the screen goes lets the home post its pop before the label is
			// read.
			Engine.Step();
			Assert.NotNull(sf.GetEventLocalService().GetAllEvents());
			Assert.Equal("每日赛事活动开始啦~", Label("UI Root/ConmonPop/GeneralPop/Label"));
			Assert.DoesNotContain("LogException", log.ToString());
		}
		finally
		{
			System.Console.SetOut(console);
			server.Stop();
		}
	}
}
