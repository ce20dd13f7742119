/*
 * Builds a fixed set of events and a fixed nearby ranking in memory. LoadAllEventInfo must run
 * before GetAllEventInfo, which otherwise returns null. It creates three events, each with four
 * landmark prizes and four final-rank prize tiers. GetRank builds a new NearByRank of fixed
 * players on each call, whatever ids are passed. The fields are working slots reused while
 * building, so each call overwrites them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EventService : IEventService {

	/// <summary>
	/// Each build loop assigns new objects here, so after a call these hold only the last object
	/// built. The public er ends up as the last lower-ranked entry after GetRank.
	/// </summary>
	private EventInfo eventInfo;
	private EventLandMarkPrize elmp;
	private EventFinalRankPrize efrp;
	private EventPrize ep;
	public EventRank er;
	private NearByRank nbr;
	private IList<EventInfo> test;

	public static string DAILY_PUSH_KEY = "DAILY_PUSH_KEY";

	public EventService () {

	}

	/// <summary>
	/// Event ids run 100000, 100001 and 100002, and eventType runs 0, 1 and 2, matching the types
	/// EventLocalService checks for daily and campaign reminders. Each call replaces the list.
	/// </summary>
	public void LoadAllEventInfo() {
		test = new List<EventInfo> ();
		for (int i = 0; i < 3; i++) {
			eventInfo = new EventInfo();
			eventInfo.markType = "0";
			eventInfo.eventFinalRankPrize = new List<EventFinalRankPrize> ();
			eventInfo.eventLandMarkPrize = new List<EventLandMarkPrize> ();
			eventInfo.eventId = 100000 + i;
			if (i == 0) {
				eventInfo.name = "萝莉疯狂卖萌";
				eventInfo.desc = "卖萌比赛";
				eventInfo.eventType = 0;
				eventInfo.startDate = new DateTime (1999, 1, 1,18 ,0, 0);
				eventInfo.endDate = new DateTime (1999, 1, 1, 0, 0, 0);
				eventInfo.dailyStartTimeHhour = 0; 
				eventInfo.dailyStartTimeMinute = 0;
				eventInfo.dailyEndTimeHour = 23;
				eventInfo.dailyEndTimeMinute = 59;
				eventInfo.eventBackGroundName = "saishiliebiao5_kuanghuanpaidui";
				eventInfo.limitType = 0;
				eventInfo.limitCount = 5;
				eventInfo.scoreMutipleCharacterId0 = 9;
				eventInfo.characterScoreMutiple0 = 2.3f;
				eventInfo.scoreMutipleCharacterId1 = 9;
				eventInfo.characterScoreMutiple1 = 2.3f;
				eventInfo.scoreMutipleCharacterId2 = 9;
				eventInfo.characterScoreMutiple2 = 2.3f;
				eventInfo.scoreMutipleCharacterId3 = 9;
				eventInfo.characterScoreMutiple3 = 2.3f;
				eventInfo.scoreMutipleCharacterId4 = 9;
				eventInfo.characterScoreMutiple4 = 2.3f;
				eventInfo.ruleDesc = "你是我的眼,带我领略四季的变化";
				eventInfo.activeType = 0;
				eventInfo.lvMap = "0 0 lv_test\n0 0 lv_002";
				
			} else if (i == 1) {
				eventInfo.name = "乌龟极速狂飙";
				eventInfo.desc = "跳跃比赛";
				eventInfo.eventType = 1;
				eventInfo.startDate = new DateTime (1999, 1, 1, 0, 0, 0);
				eventInfo.endDate = new DateTime (1999, 1, 1, 0, 0, 0);
				// With limitType 1, EventLocalService.GetEventStatus opens this window just after
				// 18:00. Hour never reaches 24, so the window stays open through 23:59.
				eventInfo.dailyStartTimeHhour = 18;
				eventInfo.dailyStartTimeMinute = 0;
				eventInfo.dailyEndTimeHour = 24;
				eventInfo.dailyEndTimeMinute = 0;
				eventInfo.eventBackGroundName = "saishiliebiao5_zi";
				eventInfo.limitType = 1;
				eventInfo.limitCount = 1;
				eventInfo.scoreMutipleCharacterId0 = 9;
				eventInfo.characterScoreMutiple0 = 2.3f;
				eventInfo.scoreMutipleCharacterId1 = 9;
				eventInfo.characterScoreMutiple1 = 2.3f;
				eventInfo.scoreMutipleCharacterId2 = 9;
				eventInfo.characterScoreMutiple2 = 2.3f;
				eventInfo.scoreMutipleCharacterId3 = 9;
				eventInfo.characterScoreMutiple3 = 2.3f;
				eventInfo.scoreMutipleCharacterId4 = 9;
				eventInfo.characterScoreMutiple4 = 2.3f;
				eventInfo.ruleDesc = "你是我的眼,带我领略四季的变化";
				eventInfo.activeType = 0;
				eventInfo.lvMap = "0 0 lv_test\n0 0 lv_002";


			} else if (i == 2) {
				eventInfo.name = "河豚超级爆炸";
				eventInfo.desc = "吃金币比赛";
				eventInfo.eventType = 2;
				eventInfo.startDate = new DateTime (2015, 3, 15,0 ,0, 0);
				eventInfo.endDate = new DateTime (2015, 4, 25, 0, 0, 0);
				eventInfo.dailyStartTimeHhour = 0; 
				eventInfo.dailyStartTimeMinute = 0;
				eventInfo.dailyEndTimeHour = 23;
				eventInfo.dailyEndTimeMinute = 59;
				eventInfo.eventBackGroundName = "saishiliebiao5_hui";
				eventInfo.limitType = 0;
				eventInfo.limitCount = 5;
				eventInfo.scoreMutipleCharacterId0 = 9;
				eventInfo.characterScoreMutiple0 = 2.3f;
				eventInfo.scoreMutipleCharacterId1 = 9;
				eventInfo.characterScoreMutiple1 = 2.3f;
				eventInfo.scoreMutipleCharacterId2 = 9;
				eventInfo.characterScoreMutiple2 = 2.3f;
				eventInfo.scoreMutipleCharacterId3 = 9;
				eventInfo.characterScoreMutiple3 = 2.3f;
				eventInfo.scoreMutipleCharacterId4 = 9;
				eventInfo.characterScoreMutiple4 = 2.3f;
				eventInfo.ruleDesc = "你是我的眼,带我领略四季的变化";
				eventInfo.activeType = 0;
				eventInfo.lvMap = "0 0 lv_test\n0 0 lv_002";


			} else if (i == 3) {
				eventInfo.name = "鲨鱼血战到底";
				eventInfo.desc = "打水漂比赛";
				eventInfo.eventType = 2;
				eventInfo.startDate = new DateTime (2015, 7, 1, 0, 0, 0);
				eventInfo.endDate = new DateTime (2014, 7, 31, 0, 0, 0);
				eventInfo.dailyStartTimeHhour = 18; 
				eventInfo.dailyStartTimeMinute = 0;
				eventInfo.dailyEndTimeHour = 20;
				eventInfo.dailyEndTimeMinute = 0;
				eventInfo.eventBackGroundName = "saishiliebiao5_hui";
				eventInfo.limitType = 2;
				eventInfo.limitCount = 15;
				eventInfo.scoreMutipleCharacterId0 = 9;
				eventInfo.characterScoreMutiple0 = 2.3f;
				eventInfo.scoreMutipleCharacterId1 = 9;
				eventInfo.characterScoreMutiple1 = 2.3f;
				eventInfo.scoreMutipleCharacterId2 = 9;
				eventInfo.characterScoreMutiple2 = 2.3f;
				eventInfo.scoreMutipleCharacterId3 = 9;
				eventInfo.characterScoreMutiple3 = 2.3f;
				eventInfo.scoreMutipleCharacterId4 = 9;
				eventInfo.characterScoreMutiple4 = 2.3f;
				eventInfo.ruleDesc = "你是我的眼,带我领略四季的变化";
				eventInfo.activeType = 0;
				eventInfo.lvMap = "0 0 lv_test\n0 0 lv_002";
			}
			
			// The four landmarks need 25, 50, 75 and 100 marks. Each gets two prizes whose type is
			// set to b004 after construction. The second constructor argument is 100 + 100j +
			// 10(j+1) when k = 1 and 10(j+1) when k = 2, so landmark j = 2 gives 330 and 30.
			for (int j=0; j<4; j++) {
				elmp = new EventLandMarkPrize();
				elmp.markPrize = new List<EventPrize> ();
				elmp.eventId = eventInfo.eventId;
				for (int k=1; k<3; k++) {
					ep = new EventPrize ("d01" + (j % 2).ToString (), (2-k) * 100 + (2-k)*j * 100 + (j + 1) * 10);
					ep.type = "b004";
					elmp.markPrize.Add (ep);
				}
				elmp.markCount = (j + 1) * 25;
				eventInfo.eventLandMarkPrize.Add (elmp);
			}
			
			
			// The four tiers cover ranks 1-10, 11-20, 21-30 and 31-40. Tier j gets a prize built
			// from b001 and (4-j)*1000 and another from b000 and (4-j)*20, so ranks 1-10 get 4000
			// and 80.
			for (int j=0; j<4; j++) {
				efrp = new EventFinalRankPrize();
				efrp.eventId = eventInfo.eventId;
				efrp.rankStart = j * 10 + 1;
				efrp.rankEnd = (j + 1) * 10;
				efrp.rankPrize = new List<EventPrize> ();
				efrp.eventId = i;
				
				EventPrize eventPrize= new EventPrize("b001", (4 - j) * 1000);
				efrp.rankPrize.Add (eventPrize);
				EventPrize eventConin = new EventPrize("b000",(4 - j) * 20);
				efrp.rankPrize.Add (eventConin);
				eventInfo.eventFinalRankPrize.Add (efrp);
			}

			test.Add (eventInfo);
		}
	}

	/// <summary>
	/// Returns the list from the last LoadAllEventInfo call, or null if it has not run.
	/// </summary>
	public IList<EventInfo> GetAllEventInfo() {
		return test;
	}


	/// <summary>
	/// The player's own score is 215000. The two higher entries score 444000 and 333000, and the
	/// six lower ones go from 10000 down to 5000 in steps of 1000, so both lists run from highest
	/// to lowest. Every team has three members with characterId 0, 1, 0 and topStar 3, 4, 5.
	/// </summary>
	public NearByRank GetRank(int userId, int eventId) {
		nbr = new NearByRank ();
		nbr.higherRanks = new List<EventRank> ();
		nbr.lowerRanks = new List<EventRank> ();
		nbr.userSelf = new EventRank ();
		nbr.userSelf.team = new List<TeamMember> ();
		nbr.userSelf.user = new User ();
		nbr.userSelf.user.stats = new Stats ();
		nbr.userSelf.eventScore = 215000;
		for (int i=0; i<3; i++) {
			TeamMember tm = new TeamMember();
			tm.characterId = i % 2;
			tm.topStar = i + 3;
			nbr.userSelf.team.Add (tm);
		}
		nbr.userSelf.scoreMultiple = 13.5f;
		nbr.userSelf.user.name = "御庭摘希";
		for (int i=0; i<2; i++) {
			er = new EventRank();
			er.team = new List<TeamMember> ();
			er.user = new User ();
			er.user.stats = new Stats ();
			er.eventScore = (4 - i) * 111000;
			for (int j=0; j<3; j++) {
				TeamMember tm = new TeamMember();
				tm.characterId = j % 2;
				tm.topStar = j + 3;
				er.team.Add (tm);
			}
			er.scoreMultiple = 23.8f;
			er.user.name = "佐仓千代";
			nbr.higherRanks.Add (er);
		}
		for (int i=0; i<6; i++) {
			er = new EventRank();
			er.team = new List<TeamMember> ();
			er.user = new User ();
			er.user.stats = new Stats ();
			er.eventScore = (10 - i) * 1000;
			for (int j=0; j<3; j++) {
				TeamMember tm = new TeamMember();
				tm.characterId = j % 2;
				tm.topStar = j + 3;
				er.team.Add (tm);
			}
			er.scoreMultiple = 8.8f;
			er.user.name = "三千院凪 ";
			nbr.lowerRanks.Add (er);
		}
		return nbr;
	}

}
