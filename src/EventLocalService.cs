/*
 * Keeps event progress on the device in PreviewLabs PlayerPrefs, mostly under keys made by adding
 * an event id to a fixed prefix. SetEventList must run first. It stores the event list that the
 * lookup and reminder methods scan. Through BuildEventMilestoneTask it also turns each event's
 * landmark prizes into milestone tasks, saves them as JSON and caches the list. The other methods
 * read or seed per-event counters and flags, decide from the clock whether an event is open,
 * detect a new calendar day, and save one pending score upload with its success flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

public class EventLocalService : IEventLocalService{

	/// <summary>
	/// Packs the event id and landmark index into one task id, and BuildEventMilestoneTask divides
	/// by it to get the event back. For example, event 100001 with landmark 2 gives 1000010002.
	/// Landmark indexes must stay below 10000 for that division to work, and event ids above 214748
	/// overflow int.
	/// </summary>
	private const int EVENT_TASK_SCALE = 10000;
	private static string EVENT_LIMIT_COUNT_KEY = "EVENT_LIMIT_COUNT_KEY";
	private static string EVENT_DATE_MONTH_RECORD_KEY = "EVENT_DATE_MONTH_RECORD_KEY";
	private static string EVENT_DATE_DAY_RECORD_KEY = "EVENT_DATE_DAY_RECORD_KEY";
	private static string EVENT_STATUS_KEY = "EVENT_STATUS_KEY";
	private static string EVENT_MILESTONE_TASKS_KEY = "EVENT_MILESTONE_TASKS_KEY";
	private static string EVENT_CAMPAIGN_REMINDER_KEY = "EVENT_CAMPAIGN_REMINDER_";
	public static string EVENT_LIMIT_DATE_CHANGE_PREFIX = "EVENT_LIMIT_";
	private static string EVENT_REMINDER_DATE_CHANGE_PREFIX = "EVENT_REMINDER_";
	private static string UNDERWAY_EVENT_ID = "UNDERWAY_EVENT_ID";
	private const string EVENT_USER_GROUP_KEY = "EVENT_USER_GROUP_KEY_";
	private static string EVENT_RANK_PRIZE_IS_GET_REWARD_KEY = "EVENT_RANK_PRIZE_IS_GET_REWARD_KEY";
	public static string USER_RANK_IN_EVENT_KEY = "USER_RANK_IN_EVENT_KEY";
	public static string IS_RANK_PRIZE_KEY = "IS_RANK_PRIZE_KEY";
	public static string PRE_GIVE_RANK_PRIZE_KEY = "PRE_GIVE_RANK_PRIZE_KEY";
	public static string UPDATE_EVENT_RANK_DATA_SUCCESS_KEY = "UPDATE_EVENT_RANK_DATA_SUCCESS_KEY";
	public static string EVENT_UPDATE_SCORE_KEY = "EVENT_UPDATE_SCORE_KEY";
	public static string EVENT_UPDATE_SCORE_SUCCESS_KEY = "EVENT_UPDATE_SCORE_SUCCESS_KEY";

	public static bool netStat = true;
	public static bool isNormalDetailPage = true;
	public static bool updateEventDatasuccess = true;

	/// <summary>
	/// Both caches are null until SetEventList runs, and the methods that scan them do no null
	/// check.
	/// </summary>
	private IList<Task> milestoneTaskSave;
	private IList<EventInfo> allEvents;

	public EventLocalService (){

	}

	public int GetEventTaskIdByEventId(int eventId,int landmark){
		return eventId * EVENT_TASK_SCALE + landmark;
	}

	public IList<EventInfo> GetAllEvents (){
		return allEvents;	
	}

	public void SetEventList(IList<EventInfo> events) {
		allEvents = events;
		BuildEventMilestoneTask(allEvents);
	}

	/// <summary>
	/// Returns the stored remaining count and seeds it with limitCount on first use. When
	/// isDateChange is true, the count is refilled unless limitType is 2. For example, with
	/// limitCount 5 and 2 stored, a new day gives 5, but a limitType 2 event stays at 2.
	/// </summary>
	public int GetEventLimitCount(EventInfo eventInstance, bool isDateChange) {
		var key = EVENT_LIMIT_COUNT_KEY + eventInstance.eventId;
		if(!PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetInt(key, eventInstance.limitCount, true);
		}
		int result;
		if(isDateChange && eventInstance.limitType != 2) {
			PlayerPrefs.SetInt(key, eventInstance.limitCount, true);
			result = PlayerPrefs.GetInt(key);
		} else {
			result = PlayerPrefs.GetInt(key);
		}

		return result;
	}

	public void SetEventLimitCount(EventInfo eventInstance, int limitCount) {
		var key = EVENT_LIMIT_COUNT_KEY + eventInstance.eventId;
		PlayerPrefs.SetInt(key, limitCount, true);
	}

	/// <summary>
	/// Before startDate the result is PRE_OPEN and after endDate it is CLOSED. Between them, only
	/// limitType 1 events also check the daily window, whose bounds are exclusive. With a window
	/// from 18:00 to hour 24 minute 0, 18:00 is NOT_IN_WINDOW while 18:01 and 19:30 are OPEN. Hour
	/// never reaches 24, so that window runs through 23:59. An end minute of 0 adds no time in the
	/// end hour.
	/// </summary>
	public EventStatus GetEventStatus(EventInfo eventInstance) {
		DateTime current = DateTime.Now;
		if(current < eventInstance.startDate) {
			return EventStatus.PRE_OPEN;
		} else if(current > eventInstance.endDate) {
			return EventStatus.CLOSED;
		} else if(eventInstance.limitType != 1){
			return EventStatus.OPEN;
		} else {
			if(current.Hour > eventInstance.dailyStartTimeHhour && current.Hour < eventInstance.dailyEndTimeHour) {
				return EventStatus.OPEN;
			} else if(current.Hour == eventInstance.dailyStartTimeHhour && current.Minute > eventInstance.dailyStartTimeMinute) {
				return EventStatus.OPEN;
			} else if(current.Hour == eventInstance.dailyEndTimeHour && current.Minute < eventInstance.dailyEndTimeMinute && eventInstance.dailyEndTimeMinute != 0) {
				return EventStatus.OPEN;
			} else {
				return EventStatus.NOT_IN_WINDOW;
			}
		}
	}

	/// <summary>
	/// Searches the list in order. An unknown id logs an error and returns null, so callers must
	/// check the result.
	/// </summary>
	public EventInfo GetAssignEventInfo(int eventId) {
		IList<EventInfo> eventInfo = allEvents;
		for(int i=0;i<eventInfo.Count;i++){
			if(eventInfo[i].eventId==eventId){
				return eventInfo[i];
			}
		}
		Debug.LogError("ID isn't exist");
		return null;
	}

	/// <summary>
	/// Returns true on the first call for a prefix and on the first call of each new day, and
	/// stores the current month and day each time. Later calls on the same day return false. Only
	/// month and day are compared, so the same date in a later year counts as unchanged.
	/// </summary>
	public bool DateChange(string keyPrefix) {
		DateTime now = DateTime.Now;
		if(!PlayerPrefs.HasKey(keyPrefix + EVENT_DATE_MONTH_RECORD_KEY)) {
			PlayerPrefs.SetInt(keyPrefix + EVENT_DATE_MONTH_RECORD_KEY, now.Month, true);
			PlayerPrefs.SetInt(keyPrefix + EVENT_DATE_DAY_RECORD_KEY, now.Day, true);
			return true;
		} else {
			if(PlayerPrefs.GetInt(keyPrefix + EVENT_DATE_MONTH_RECORD_KEY) != now.Month
			   || PlayerPrefs.GetInt(keyPrefix + EVENT_DATE_DAY_RECORD_KEY) != now.Day) {
				PlayerPrefs.SetInt(keyPrefix + EVENT_DATE_MONTH_RECORD_KEY, now.Month, true);
				PlayerPrefs.SetInt(keyPrefix + EVENT_DATE_DAY_RECORD_KEY, now.Day, true);
				return true;
			} else {
				return false;
			}
		}
	}

	/// <summary>
	/// Rebuilds Task objects from the JSON array saved under EVENT_MILESTONE_TASKS_KEY. Every task
	/// gets taskType EVENT_MILESTONE_TASK and an empty character set, whatever was stored. Each
	/// field is parsed from its string form, so a missing or malformed field throws.
	/// </summary>
	private IList<Task> ReadEventMilestoneTask() {
		IList<Task> tasks = new List<Task> ();

		string taskJson = PlayerPrefs.GetString (EVENT_MILESTONE_TASKS_KEY);
		JsonData taskData = JsonMapper.ToObject (taskJson);
		
		for (int i=0; i<taskData.Count; i++) {
			Task task = new Task ();
			task.id = int.Parse (taskData [i] ["id"].ToString ());
			task.taskType = TaskType.EVENT_MILESTONE_TASK;
			task.targetMode = int.Parse (taskData [i] ["targetMode"].ToString ());
			task.characters = new HashSet<int> ();
			task.isDisposable = bool.Parse (taskData [i] ["isDisposable"].ToString ());
			task.targetType = taskData [i] ["targetType"].ToString ();
			task.targetCount = int.Parse (taskData [i] ["targetCount"].ToString ());
			task.disc = taskData [i] ["disc"].ToString ();
			task.rewards = new List<Reward>();
			// Reading stops at the first reward whose rewardType is null or blank, and the entries
			// after it are dropped.
			for (int j = 0; j < taskData [i] ["rewards"].Count; j++) {
				if(taskData [i] ["rewards"] [j] ["rewardType"] == null || taskData [i] ["rewards"] [j] ["rewardType"].ToString().Trim().Length == 0) {
					break;
				}
				Reward reward = new Reward();
				reward.rewardType = taskData[i]["rewards"][j]["rewardType"].ToString();
				reward.rewardCount = int.Parse(taskData[i]["rewards"][j]["rewardCount"].ToString());
				task.rewards.Add(reward);
			}
			
			tasks.Add (task);
		} 

		return tasks;
	}

	public IList<Task> GetAllMilestoneTask() {
		return milestoneTaskSave;
	}

	public Task GetAssignEventTask(int id) {
		IList<Task> tasks  = GetAllMilestoneTask();
		for(int i = 0;i < tasks.Count; i++){
			if(tasks [i].id == id){
				return tasks [i];
			}
		}
		return null;
	}

	/// <summary>
	/// On the first run, tasks for every event are created and saved. The stored JSON is then read
	/// back and matched against the current events. A closed event loses its tasks, and an event
	/// that is not closed and has no tasks gets a fresh set. The result is cached and written back
	/// under the same key.
	/// </summary>
	public void BuildEventMilestoneTask(IList<EventInfo> events) {
		if(!PlayerPrefs.HasKey(EVENT_MILESTONE_TASKS_KEY)) {
			IList<Task> tasks = new List<Task>();
			for(int i = 0;i < events.Count; i++) {
				ActualBuildEventMilestoneTask(events[i], tasks);
			}

			string taskJson = JsonMapper.ToJson(tasks);
			PlayerPrefs.SetString(EVENT_MILESTONE_TASKS_KEY, taskJson, true);
		}

		IList<Task> milestoneTaskList = ReadEventMilestoneTask();
		
		for(int i=0;i<events.Count;i++){
			bool exist = false;	
			bool isClose = false;
			IList<Task> removeTasks = new List<Task>();
			// Status comes from the clock, so an event kept on one call can be pruned on a later
			// call.
			if(GetEventStatus(events[i])==EventStatus.CLOSED){
					isClose = true;
			}
			for(int j = 0; j < milestoneTaskList.Count; j++){
				// Every landmark task of the event is matched, so a closed event loses all of them.
				if(milestoneTaskList[j].id / EVENT_TASK_SCALE == events[i].eventId){
					exist = true;
					if(isClose){
						removeTasks.Add(milestoneTaskList[j]);
					} else {
						// For an event that is not closed, one match is enough to show its tasks
						// exist, so the scan stops there.
						break;
					}
				}
			}
			// Removal waits until the scan ends so the loop over milestoneTaskList is not changed
			// while it runs.
			for(int k = 0; k < removeTasks.Count; k++){
				milestoneTaskList.Remove(removeTasks[k]);
			}
			if(!exist && GetEventStatus(events[i]) != EventStatus.CLOSED){
				ActualBuildEventMilestoneTask(events[i], milestoneTaskList);
			}
		}

		milestoneTaskSave = milestoneTaskList;
		string task = JsonMapper.ToJson(milestoneTaskList);
		PlayerPrefs.SetString(EVENT_MILESTONE_TASKS_KEY, task, true);
	}

	/// <summary>
	/// Adds one task per landmark prize. The landmark index gives the task id, markType the target
	/// type and markCount the target count, and each markPrize entry becomes one reward. targetMode
	/// is always 8 and isDisposable is false.
	/// </summary>
	private void ActualBuildEventMilestoneTask(EventInfo eventInstance, IList<Task> milestoneTaskList) {
		for(int i = 0; i < eventInstance.eventLandMarkPrize.Count; i++) {
			Task tempTask = new Task();
			tempTask.id = GetEventTaskIdByEventId(eventInstance.eventId, i);
			tempTask.taskType = TaskType.EVENT_MILESTONE_TASK;
			tempTask.targetMode = 8;
			tempTask.characters = new HashSet<int>();
			tempTask.isDisposable = false;
			tempTask.targetType = eventInstance.markType;
			tempTask.targetCount = eventInstance.eventLandMarkPrize[i].markCount;
			tempTask.disc = " ";
			tempTask.rewards = new List<Reward>();
			for(int j = 0; j < eventInstance.eventLandMarkPrize[i].markPrize.Count; j++) {
				Reward tempReward = new Reward();
				tempReward.rewardType = eventInstance.eventLandMarkPrize[i].markPrize[j].type;
				tempReward.rewardCount = eventInstance.eventLandMarkPrize[i].markPrize[j].count;
				tempTask.rewards.Add(tempReward);
			}
			milestoneTaskList.Add(tempTask);
		}
	}

	public void ReduceEventMilestoneTask() {

	}

	/// <summary>
	/// Returns the first open event of eventType 0 in list order, or null if none is open.
	/// </summary>
	public EventInfo GetDailyReminderEvent() {
		IList<EventInfo> events = allEvents;
		foreach(EventInfo e in events) {
			if(e.eventType == 0 && GetEventStatus(e) == EventStatus.OPEN) {
					return e;
			}
		}

		return null;
	}

	/// <summary>
	/// Returns open eventType 2 events that have not been offered yet and sets each one's flag as
	/// it is added. An event therefore comes back from here at most once while its flag exists, and
	/// nothing in this class clears that flag.
	/// </summary>
	public IList<EventInfo> GetCampaignReminderEvents() {
		IList<EventInfo> events = allEvents;
		IList<EventInfo> campaignEvents = new List<EventInfo>();

		foreach(EventInfo e in events) {
			if(e.eventType == 2 && GetEventStatus(e) == EventStatus.OPEN
			   && !PlayerPrefs.HasKey(EVENT_CAMPAIGN_REMINDER_KEY + e.eventId)) {
				PlayerPrefs.SetBool(EVENT_CAMPAIGN_REMINDER_KEY + e.eventId, true, true);
				campaignEvents.Add(e);
			}
		}

		return campaignEvents;
	}

	public void SaveUnderwayEventId(int eventId) {
		PlayerPrefs.SetInt(UNDERWAY_EVENT_ID, eventId, true);
	}

	public int ReadLastUnderwayEventId() {
		if(!PlayerPrefs.HasKey(UNDERWAY_EVENT_ID)){
			Debug.LogError("Id error");
		}
		return PlayerPrefs.GetInt(UNDERWAY_EVENT_ID);
	}

	/// <summary>
	/// Returns -1 when no group was saved for the event. The key holds only the event id, so userId
	/// does not change the result.
	/// </summary>
	public int GetUserGroupId(int eventId, int userId) {
		if(!PlayerPrefs.HasKey(EVENT_USER_GROUP_KEY + eventId)) {
			return -1;
		}
		return PlayerPrefs.GetInt(EVENT_USER_GROUP_KEY + eventId);
	}

	public void SetUserGroupId(int eventId, int userId, int groupId) {
		PlayerPrefs.SetInt(EVENT_USER_GROUP_KEY + eventId, groupId, true);
	}

	/// <summary>
	/// Seeds false on first read, so an event's rank prize counts as unclaimed until
	/// GiveEventRankPrize sets the flag.
	/// </summary>
	public bool GetEventRankPrizeIsGetReward(int eventId) {
		if(!PlayerPrefs.HasKey(EVENT_RANK_PRIZE_IS_GET_REWARD_KEY + eventId)) {
			PlayerPrefs.SetBool(EVENT_RANK_PRIZE_IS_GET_REWARD_KEY + eventId, false, true);
		}
		return PlayerPrefs.GetBool(EVENT_RANK_PRIZE_IS_GET_REWARD_KEY + eventId);
	}

	public void GiveEventRankPrize(int eventId) {
		PlayerPrefs.SetBool(EVENT_RANK_PRIZE_IS_GET_REWARD_KEY + eventId, true, true);
	}

	public int GetUserRankInEvent(int eventId) {
		if(!PlayerPrefs.HasKey(USER_RANK_IN_EVENT_KEY + eventId)) {
			return -1;
		}

		return PlayerPrefs.GetInt(USER_RANK_IN_EVENT_KEY + eventId);
	}

	public void SetUserRankInEvent(int eventId, int rank) {
		PlayerPrefs.SetInt(USER_RANK_IN_EVENT_KEY + eventId, rank, true); 
	}

	public void UpdateEventRankDataSuccess(int eventId) {
		PlayerPrefs.SetBool(UPDATE_EVENT_RANK_DATA_SUCCESS_KEY + eventId, true, true);
	}

	public bool GetUpdateEventRankDataSuccess(int eventId) {
		if(!PlayerPrefs.HasKey(UPDATE_EVENT_RANK_DATA_SUCCESS_KEY + eventId)) {
			PlayerPrefs.SetBool(UPDATE_EVENT_RANK_DATA_SUCCESS_KEY + eventId, false, true);
		}

		return PlayerPrefs.GetBool(UPDATE_EVENT_RANK_DATA_SUCCESS_KEY + eventId);
	}

	/// <summary>
	/// Stores the parameter as a one-element JSON array and replaces any earlier one.
	/// ReadUPdateScoreParm reads element 0 back.
	/// </summary>
	public void SaveUpdateScoreParm(UpdateScoreParamJson param) {
		UpdateScoreParamJson[] updateScoreInstance = new UpdateScoreParamJson[]{param};
		Debug.LogError("存json");
		string instanceJson = JsonMapper.ToJson(updateScoreInstance);
		Debug.LogError("存json2");
		PlayerPrefs.SetString(EVENT_UPDATE_SCORE_KEY, instanceJson, true);
	}

	/// <summary>
	/// Every field must be stored as an integer for int.Parse to succeed. scoreMultiple is kept
	/// scaled by 1000, so a stored 2300 reads back as 2.3.
	/// </summary>
	public UpdateScoreParam ReadUPdateScoreParm() {
		string json = PlayerPrefs.GetString(EVENT_UPDATE_SCORE_KEY);
		JsonData data = JsonMapper.ToObject (json);
		int userId = int.Parse (data [0] ["userId"].ToString ());
		int eventId = int.Parse(data [0] ["eventId"].ToString ());
		int score = int.Parse (data [0] ["score"].ToString ());
		int scoreMultiple = int.Parse (data [0] ["scoreMultiple"].ToString ());
		int member1 = int.Parse (data [0] ["member1"].ToString ());
		int member2 = int.Parse (data [0] ["member2"].ToString ());
		int member3 = int.Parse (data [0] ["member3"].ToString ());
		int member4 = int.Parse (data [0] ["member4"].ToString ());
		UpdateScoreParam tempParam = new UpdateScoreParam ();
		tempParam.userId = userId;
		tempParam.eventId = eventId;
		tempParam.score = score;
		tempParam.scoreMultiple = scoreMultiple/1000.0f;
		tempParam.member1 = member1;
		tempParam.member2 = member2;
		tempParam.member3 = member3;
		tempParam.member4 = member4;
		return tempParam;
	}

	public void SetLastUpdateScoreParmSuccess(bool boolean) {
		PlayerPrefs.SetBool(EVENT_UPDATE_SCORE_SUCCESS_KEY, boolean, true);
	}

	/// <summary>
	/// Seeds true when the key is missing, so if no upload was ever recorded, the last one reads as
	/// successful.
	/// </summary>
	public bool GetLastUpdateScoreParmSuccess () {
		if(!PlayerPrefs.HasKey(EVENT_UPDATE_SCORE_SUCCESS_KEY)) {
			PlayerPrefs.SetBool(EVENT_UPDATE_SCORE_SUCCESS_KEY, true, true);
		}

		return PlayerPrefs.GetBool(EVENT_UPDATE_SCORE_SUCCESS_KEY);
	}

}
