namespace GameTests;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The event calls through EventServiceAsync and JFSocket, against the stand-in game server on a free loopback port.
public class EventServerTests : GameServerTests
{
	// The reply comes on a socket thread; a call that never answers fails the test instead of hanging it.
	static T Wait<T>(TaskCompletionSource<T> reply)
	{
		Assert.True(reply.Task.Wait(5000), "no callback");
		return reply.Task.Result;
	}

	[Fact]
	public void EventListArrivesWithPicturesAndIsKept()
	{
		Engine.Reset();
		Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "events-" + Guid.NewGuid().ToString("N"));
		new GameObject("DoOnMainThread").AddComponent<DoOnMainThread>();
		IEventLocalService local = ServiceFactory.SharedFactory.GetEventLocalService();
		object before = local.GetAllEvents();
		new GameObject("HomeControler").AddComponent<HomeControler>();
		HomeScene.Add("LoadingScreen", HomeScene.Add("UIPreLoader", null, typeof(UIPreloader))); // its Start asks for the list
		Fresh.StepUntil(() => local.GetAllEvents() != before, 200);
		Assert.Equal(new[] { 1, 2 }, local.GetAllEvents().Select(e => e.eventId));
		Assert.Contains(local.GetAllEvents(), e => e.eventType == 0);
		Assert.NotNull(ServiceFactory.SharedFactory.GetDownLoadServer().LoadImages(local.GetAllEvents()[0].eventBackGroundName));
	}

	// The project's own download check, run as its user would: on an object in the scene.
	[Fact]
	public void TheProjectsDownloadCheckFetchesTextAndPicture()
	{
		Engine.Reset();
		new GameObject("TestDownLoad").AddComponent<TestDownLoad>();
		DownLoadServer downloads = ServiceFactory.SharedFactory.GetDownLoadServer();
		Fresh.StepUntil(() => downloads.Load("test") != null && downloads.LoadImages("saishiliebiao5_zi") != null, 200);
		Assert.NotNull(downloads.Load("test"));
		Assert.NotNull(downloads.LoadImages("saishiliebiao5_zi"));
	}

	[Fact]
	public void JoiningAnEventGivesAGroup()
	{
		var joined = new TaskCompletionSource<JoinEventResult>();
		new EventServiceAsync().joinEvent(-12345, 1, r => joined.SetResult(r));
		Assert.True(Wait(joined).groupId >= 1);

		var unknown = new TaskCompletionSource<JoinEventResult>();
		new EventServiceAsync().joinEvent(-12345, 100000, r => unknown.SetResult(r));
		Assert.Null(Wait(unknown));
	}

	[Fact]
	public void SentScoreComesBackInRankBoardAndUserRank()
	{
		server.AddSamplePlayers(1, 3); // users 0, 1, 2 with scores 0, 1, 2
		var sent = new TaskCompletionSource<UpdateScoreResult>();
		UpdateScoreParam param = new UpdateScoreParam { userId = -7, eventId = 1, score = 1, scoreMultiple = 1.5f, member1 = 3, member2 = -1, member3 = -1, member4 = -1 };
		new EventServiceAsync().updateScore(param, r => sent.SetResult(r));
		Assert.Equal(3, Wait(sent).userRank); // user 1 reached score 1 first

		var near = new TaskCompletionSource<NearByRank>();
		new EventServiceAsync().getRank(-7, 1, r => near.SetResult(r));
		NearByRank board = Wait(near);
		Assert.Equal(1, board.userSelf.eventScore);
		Assert.Equal(-7, board.userSelf.user.id);
		Assert.Equal(3, board.userSelf.team[0].characterId);
		Assert.Equal(new[] { 1, 2 }, board.higherRanks.Select(r => r.user.id));
		Assert.Equal(new[] { 0 }, board.lowerRanks.Select(r => r.user.id));

		var rank = new TaskCompletionSource<GetUserRankResult>();
		new EventServiceAsync().getUserRank(-7, 1, r => rank.SetResult(r));
		Assert.Equal(3, Wait(rank).count);
	}

	// An event run of the stand-in's event 1, as its detail page starts it (the event kept, its id noted).
	ServiceFactory EventRun()
	{
		ServiceFactory sf = Fresh.Save();
		sf.GetGuideService().SetGuideIndex(-1);
		sf.GetGameModeService().SetCurrentGameMode(GameModeService.EVENT_MODE);
		sf.GetEventLocalService().SetEventList(server.events);
		sf.GetEventLocalService().SaveUnderwayEventId(1);
		return sf;
	}

	[Fact]
	public void AnEventRunOfTheDefaultMapLoopsBackPastItsLastRow()
	{
		EventRun();
		LevelManager levels = new GameObject("LevelManager").AddComponent<LevelManager>();
		for (int i = 0; i < 4; i++) levels.GotoNextLevel(); // rows 0 and 1 twice over
		Assert.Contains(levels.GetCurrentLevel(), new[] { "lv_002", "lv_003" }); // g_easy
	}

	[Fact]
	public void TheRankAnEventRunsUploadGetsIsKept()
	{
		server.AddSamplePlayers(1, 3); // scores 0, 1, 2
		ServiceFactory sf = EventRun();
		List<string> loads = new List<string>();
		Engine.LevelLoader = loads.Add;
		RunScene.Build();
		Fresh.Crash();
		Fresh.Click("ResultControl/ResultPage/homeButton"); // joins, then sends the score
		Fresh.StepUntil(() => loads.Contains("UI_0320_Final"), 300);
		Engine.LevelLoader = null;
		Assert.Contains("UI_0320_Final", loads);
		Assert.Equal(1, sf.GetEventLocalService().GetUserRankInEvent(1));
	}

	[Fact]
	public void WithNoServerTheCallbackGetsNull()
	{
		server.Stop();
		var time = new TaskCompletionSource<GetServerTimeResult>();
		new EventServiceAsync().getServerTime(r => time.SetResult(r));
		Assert.Null(Wait(time));
	}
}
