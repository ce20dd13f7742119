/*
 * Unity test component that requests event 1 on Start and checks the returned EventInfo field by
 * field against fixed expected values. The success handler walks the landmark prizes, then the
 * four final-rank prize brackets, then the remaining scalar settings. The failure handler only
 * expects a null result.
 */
using UnityEngine;

public class EventServiceGetAllEventInfoTest : MonoBehaviour {
	/// <summary>
	/// Expects null, the value OnResult passes for an empty reply.
	/// </summary>
	public void GetAllEventInfoResultFailed (EventInfo result)
	{
		Assert.assertNull("allEventInfo", result);
		Debug.Log ("test Failed complete");
	}
	
	/// <summary>
	/// Every expectation here is a literal value that the server's data for event 1 must match.
	/// </summary>
	public void GetAllEventInfoSuccess (EventInfo ei)
	{
		Assert.assertEquals ("The event id is not equal to the actual event id", 1, ei.eventId);
		Assert.assertEquals ("The event name is not equal to the atcual event name", "Jump", ei.name);
		Assert.assertEquals ("The eventType is not equal to the atcual eventType", 1, ei.eventType);
		// Landmark prize i has two prizes whose types and counts follow i. For i = 2 they are type
		// "3" with count 3 and type "6" with count 6, and markCount is 3000.
		for (int i = 0; i < 4; i++) {
			Assert.assertEquals ("The event id is not equal to the atcual event id", 1, ei.eventLandMarkPrize [i].eventId);
			// The type field is a string, so the expected number is turned into text with + ""
			// before comparing.
			Assert.assertEquals ("The eventLandMarkPrize prizeType1 is not equal to the atcual eventLandMarkPrize prizeType", (i + 1) + "", ei.eventLandMarkPrize [i].markPrize [0].type);
			Assert.assertEquals ("The eventLandMarkPrize prizeCount1 is not equal to the atcual eventLandMarkPrize prizeCount", (i + 1), ei.eventLandMarkPrize [i].markPrize [0].count);
			Assert.assertEquals ("The eventLandMarkPrize prizeType2 is not equal to the atcual eventLandMarkPrize prizeType", (i + 1) * 2 + "", ei.eventLandMarkPrize [i].markPrize [1].type);
			Assert.assertEquals ("The eventLandMarkPrize prizeCount2 is not equal to the atcual eventLandMarkPrize prizeCount", (i + 1) * 2, ei.eventLandMarkPrize [i].markPrize [1].count);
			Assert.assertEquals ("The eventLandMarkPrize id markCount not equal to the atcual eventLandMarkPrize markCount", (i + 1) * 1000, ei.eventLandMarkPrize [i].markCount);
		}
		
		// The final-rank brackets cover ranks 1–10, 11–30, 31–60 and 61–100, and only the first
		// bracket is checked for a second prize (type "8", count 9).
		Assert.assertEquals ("The event id is not equal to the atcual event id", 1, ei.eventFinalRankPrize [0].eventId);
		Assert.assertEquals ("The eventFinalRankPrize rankStart is not equal to the atcual eventFinalRankPrize rankStart", 1, ei.eventFinalRankPrize [0].rankStart);
		Assert.assertEquals ("The eventFinalRankPrize rankEnd is not equal to the atcual eventFinalRankPrize rankEnd", 10, ei.eventFinalRankPrize [0].rankEnd);
		Assert.assertEquals ("The eventFinalRankPrize prizeType1 is not equal to the atcual eventFinalRankPrize prizeType", 1 + "", ei.eventFinalRankPrize [0].rankPrize [0].type);
		Assert.assertEquals ("The eventFinalRankPrize prizeCount1 is not equal to the atcual eventFinalRankPrize prizeCount", 4, ei.eventFinalRankPrize [0].rankPrize [0].count);
		Assert.assertEquals ("The eventFinalRankPrize prizeType2 is not equal to the atcual eventFinalRankPrize prizeType", 8 + "", ei.eventFinalRankPrize [0].rankPrize [1].type);
		Assert.assertEquals ("The eventFinalRankPrize prizeCount2 is not equal to the atcual eventFinalRankPrize prizeCount", 9, ei.eventFinalRankPrize [0].rankPrize [1].count);
		
		Assert.assertEquals ("The event id is not equal to the atcual event id", 1, ei.eventFinalRankPrize [1].eventId);
		Assert.assertEquals ("The eventFinalRankPrize rankStart is not equal to the atcual eventFinalRankPrize rankStart", 11, ei.eventFinalRankPrize [1].rankStart);
		Assert.assertEquals ("The eventFinalRankPrize rankEnd is not equal to the atcual eventFinalRankPrize rankEnd", 30, ei.eventFinalRankPrize [1].rankEnd);
		Assert.assertEquals ("The eventFinalRankPrize prizeType is not equal to the atcual eventFinalRankPrize prizeType", 2 + "", ei.eventFinalRankPrize [1].rankPrize [0].type);
		Assert.assertEquals ("The eventFinalRankPrize prizeCount is not equal to the atcual eventFinalRankPrize prizeCount", 3, ei.eventFinalRankPrize [1].rankPrize [0].count);
		
		Assert.assertEquals ("The event id is not equal to the atcual event id", 1, ei.eventFinalRankPrize [2].eventId);
		Assert.assertEquals ("The eventFinalRankPrize rankStart is not equal to the atcual eventFinalRankPrize rankStart", 31, ei.eventFinalRankPrize [2].rankStart);
		Assert.assertEquals ("The eventFinalRankPrize rankEnd is not equal to the atcual eventFinalRankPrize rankEnd", 60, ei.eventFinalRankPrize [2].rankEnd);
		Assert.assertEquals ("The eventFinalRankPrize prizeType is not equal to the atcual eventFinalRankPrize prizeType", 3 + "", ei.eventFinalRankPrize [2].rankPrize [0].type);
		Assert.assertEquals ("The eventFinalRankPrize prizeCount is not equal to the atcual eventFinalRankPrize prizeCount", 2, ei.eventFinalRankPrize [2].rankPrize [0].count);
		
		Assert.assertEquals ("The event id is not equal to the atcual event id", 1, ei.eventFinalRankPrize [0].eventId);
		// The last bracket, ranks 61–100, pays type "4" with count 1.
		Assert.assertEquals ("The eventFinalRankPrize rankStart is not equal to the atcual eventFinalRankPrize rankStart", 61, ei.eventFinalRankPrize [3].rankStart);
		Assert.assertEquals ("The eventFinalRankPrize rankEnd is not equal to the atcual eventFinalRankPrize rankEnd", 100, ei.eventFinalRankPrize [3].rankEnd);
		Assert.assertEquals ("The eventFinalRankPrize prizeType is not equal to the atcual eventFinalRankPrize prizeType", 4 + "", ei.eventFinalRankPrize [3].rankPrize [0].type);
		Assert.assertEquals ("The eventFinalRankPrize prizeCount is not equal to the atcual eventFinalRankPrize prizeCount", 1, ei.eventFinalRankPrize [3].rankPrize [0].count);
		
		// The remaining scalar settings are eventType 1, limitCount and limitType 1, a daily
		// window from 5:20 to 7:40, and a score multiple tied to character 5.
		Assert.assertEquals ("The eventType  is not equal to the atcual eventType ", 1, ei.eventType);
		Assert.assertEquals ("The eventBackGroundName  is not equal to the atcual eventBackGroundName ", "http://www.baidu.com", ei.eventBackGroundName);
		Assert.assertEquals ("The limitCount  is not equal to the atcual limitCount ", 1, ei.limitCount);
		Assert.assertEquals ("The limitType  is not equal to the atcual limitType ", 1, ei.limitType);
		Assert.assertEquals ("The dailyStartTimeHour  is not equal to the atcual dailyStartTimeHour ", 5, ei.dailyStartTimeHhour);
		Assert.assertEquals ("The dailyStartTimeMinute  is not equal to the atcual dailyStartTimeMinute ", 20, ei.dailyStartTimeMinute);
		Assert.assertEquals ("The dailyEndTimeHour  is not equal to the atcual dailyEndTimeHour ", 7, ei.dailyEndTimeHour);
		Assert.assertEquals ("The dailyEndTimeMinute  is not equal to the atcual dailyEndTimeMinute ", 40, ei.dailyEndTimeMinute);
		Assert.assertEquals ("The scoreMutipleCharacterId  is not equal to the atcual scoreMutipleCharacterId ", 5, ei.scoreMutipleCharacterId0);
		// The float multiplier is compared through its string form, so it must print exactly as
		// 23.5.
		Assert.assertEquals ("The characterScoreMutiple  is not equal to the atcual characterScoreMutiple ", "23.5", ei.characterScoreMutiple0 + "");
		// lvMap is compared with a non-ASCII string literal.
		Assert.assertEquals ("The lvMap  is not equal to the atcual lvMap ", "你是我的眼", ei.lvMap);
		Debug.Log ("test succese complete");
	}
	
	// Use this for initialization
	void Start () {
		// A fresh EventServiceAsync instance owns this request's callback.
		new EventServiceAsync ().getAllEventInfo(1, this.GetAllEventInfoSuccess);
	}
}
