/*
 * Event contract covering the event list and status, and per-event group, rank, limit count and
 * rank-prize state. It also covers the underway event id and the last score update parameters.
 */
using System.Collections.Generic;

public interface IEventLocalService
{
	EventInfo GetAssignEventInfo(int eventId);
	int GetUserGroupId(int eventId, int userId);
	bool GetUpdateEventRankDataSuccess(int eventId);
	int GetUserRankInEvent(int eventId);
	/// <summary>
	/// isDateChange defaults to false, so callers that leave it out ask for the count without a
	/// date change.
	/// </summary>
	int GetEventLimitCount(EventInfo eventInstance, bool isDateChange = false);
	void SaveUnderwayEventId(int eventId);
	Task GetAssignEventTask(int id);
	int GetEventTaskIdByEventId(int eventId,int landmark);
	void SetEventLimitCount(EventInfo eventInstance, int limitCount);
	IList<EventInfo> GetAllEvents();
	bool DateChange(string keyPrefix);
	EventStatus GetEventStatus(EventInfo eventInstance);
	bool GetEventRankPrizeIsGetReward(int eventId);
	void GiveEventRankPrize(int eventId);
	EventInfo GetDailyReminderEvent();
	void SetEventList(IList<EventInfo> events);
	bool GetLastUpdateScoreParmSuccess();
	/// <summary>
	/// Score parameters are saved as UpdateScoreParamJson by SaveUpdateScoreParm but are read back
	/// here as UpdateScoreParam.
	/// </summary>
	UpdateScoreParam ReadUPdateScoreParm();
	void SetUserGroupId(int eventId, int userId, int groupId);
	void SetUserRankInEvent(int eventId, int rank);
	void SetLastUpdateScoreParmSuccess(bool boolean);
	void UpdateEventRankDataSuccess(int eventId);
	int ReadLastUnderwayEventId();
	void SaveUpdateScoreParm(UpdateScoreParamJson param);
}
