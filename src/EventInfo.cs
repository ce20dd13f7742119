/*
 * Serializable record for one event: its texts, start and end dates, prize lists by mark count and
 * by final rank, a daily hour and minute window, limits, and five character-to-score-multiple
 * pairs.
 */
using System;
using System.Collections.Generic;
public  class EventInfo: Serializable
{
	public EventInfo ()
	{
	}

	public int eventId;
	public string name;
	public string desc;
	public string ruleDesc;
	public DateTime startDate;
	public DateTime endDate;
	public int eventType;
	public string markType;
	public IList<EventLandMarkPrize> eventLandMarkPrize;
	public IList<EventFinalRankPrize> eventFinalRankPrize;
	public string eventBackGroundName;
	public int limitCount;
	public int limitType;
	/// <summary>
	/// The start hour field is spelled dailyStartTimeHhour, unlike dailyEndTimeHour, so code
	/// reading it must use that exact name.
	/// </summary>
	public int dailyStartTimeHhour;
	public int dailyStartTimeMinute ;
	public int dailyEndTimeHour ;
	public int dailyEndTimeMinute ;
	/// <summary>
	/// Slots 0 to 4 each pair a character id with the float multiple stored beside it.
	/// </summary>
	public int scoreMutipleCharacterId0;
	public float characterScoreMutiple0;
	public int scoreMutipleCharacterId1;
	public float characterScoreMutiple1;
	public int scoreMutipleCharacterId2;
	public float characterScoreMutiple2;
	public int scoreMutipleCharacterId3;
	public float characterScoreMutiple3;
	public int scoreMutipleCharacterId4;
	public float characterScoreMutiple4;
	public int activeType;
	public string lvMap;
}
