/*
 * Loads a tab- and space-separated task table from the Resources asset "TaskListEX" into a
 * dictionary by id and into main, daily and badge lists. Each task's progress, completion and
 * reward flags are kept in PreviewLabs.PlayerPrefs under keys ending in the task id. Awake must
 * parse the table before BuildCurrentActiveTasks, which fills a dictionary of active tasks
 * bucketed by target type string from the current badge level, main task step and today's daily
 * set. Game code reports events through OnKPIChanged, which visits only the bucket for that target
 * type and filters by lineup characters, game mode bits and per-id conditions. It then accumulates
 * or overwrites progress and, on completion, calls the skill, badge, guide and notification
 * services. Daily sets last one calendar day and can be partly rerolled with RefreshDailyTasks,
 * which swaps the rerolled tasks out of and into the active buckets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Holoville.HOTween;




public class TaskService : MonoBehaviour,ITaskService {
	
	/// <summary>
	/// Total size of a generated daily set, counting the single slot whose first reward type is
	/// "t009"; InitializeDailyList fills up to this many, so it must not exceed the number of
	/// distinct daily tasks available or the fill loop stops at its 100-draw cap.
	/// </summary>
	public int dailyTasksNumber = 4;
	/// <summary>
	/// Badge tasks in table order; GetBadgeTasks slices this list by fixed indexes, so the row
	/// order in the table decides which badge level each task belongs to.
	/// </summary>
	IList<Task> badgeTasks;
	IList<Task> dailyTasks;
	IList<Task> mainTasks;
	TextAsset allTasksTextData;
	/// <summary>
	/// Every parsed row by id, including skill rows and rows with an unknown type string; the
	/// per-type lists hold the same Task objects.
	/// </summary>
	IDictionary<int,Task> allTasks;
	/// <summary>
	/// Active tasks bucketed by targetType string, so OnKPIChanged looks only at tasks an event can
	/// affect; each task sits in the bucket of its own target type once for every time it was
	/// added.
	/// </summary>
	IDictionary<string,IList<Task>> currentActiveTasks;
	
	/// <summary>
	/// Target type codes, compared as exact strings against column 8 of the table and against the
	/// targetType argument of OnKPIChanged, so "7" and "07" would not match.
	/// </summary>
	public static string TARGET_TYPE_COLLECT_COIN = "0";
	public static string TARGET_TYPR_BUY_CION = "1";
	public static string TARGET_TYPE_USE_CION = "2";
	public static string TARGET_TYPE_DIAMONDS_COLLECT = "3";
	public static string TARGET_TYPE_DIAMONDS_BUY = "4";
	public static string TARGET_TYPE_DIAMONDS_USE = "5";
	public static string TARGET_TYPE_TIME = "6";
	public static string TARGET_TYPE_SCORE = "7";
	public static string TARGET_TYPE_jUMP_OVER_OBSTACLES = "8";
	public static string TARGET_TYPE_SLIDE_OVER_OBSTACLES = "9";
	public static string TARGET_TYPE_OBSTACLE_FLY_AWAY = "10";
	public static string TARGET_TYPE_JIELI = "11";
	public static string TARGET_TYPE_MAGNET_COLLECT = "12";
	public static string TARGET_TYPE_SHIELD_COLLECT = "13";
	public static string TARGET_TYPE_DOUBLECION_COLLECT = "14";
	public static string TARGET_TYPE_DOUBLEJINYAN_COLLECT = "15";
	public static string TARGET_TYPE_ENLARGE_COLLECT = "16";
	public static string TARGET_TYPE_START_SPRINT_USE = "17";
	public static string TARGET_TYPE_START_SPRINT_BUY = "18";
	public static string TARGET_TYPE_LIFE_JIELI_USE = "19";
	public static string TARGET_TYPE_LIFE_JIELI_BUY = "20";
	public static string TARGET_TYPE_MYSTERIOUS_USE = "21";
	public static string TARGET_TYPE_MYSTERIOUS_BUY = "22";
	public static string TARGET_TYPE_REVIVE_USE = "23";
	public static string TARGET_TYPE_CARD_UPGREDE = "24";
	public static string TARGET_TYPE_TAIL_UPGRADE = "25";
	public static string TARGET_TYPE_PROP_UPGRADE = "26";
	public static string TARGET_TYPE_PET_UPGRADE = "27";
	public static string TARGET_TYPE_CARD_EVOLUTION = "28";
	public static string TARGET_TYPE_STAR_GAME_CLASSIC = "29";
	public static string TARGET_TYPE_STAR_FLIGHT_MODE = "30";
	public static string TARGET_TYPE_STAR_DASHUIPIAO_MODE = "31";
	public static string TARGET_TYPE_DEFEAT_BOSS = "32";
	public static string TARGET_TYPE_TAIL_BUY = "33";
	public static string TARGET_TYPE_TAIL_EQUIPMENT = "34";
	public static string TARGET_TYPE_PET_BUY = "35";
	public static string TARGET_TYPE_PET_EQUIPMENT = "36";
	public static string TARGET_TYPE_CARD_BUY = "37";
	public static string TARGET_TYPE_SENIOR_CARD_BUY = "38";
	public static string TARGET_TYPE_SHARED_GAME = "39";
	public static string TARGET_TYPE_COMPLETE_TASK = "40";
	public static string TARGET_TYPE_FLY_UP_SEA = "41";
	public static string TARGET_TYPE_GAME_METERS = "42";
	public static string TARGET_TYPE_SCORE_ADDITION = "43";
	public static string TARGET_TYPE_GET_BADGE = "44";
	
	public static string TARGET_TYPE_JIANTANCARD_BUY = "45";
	public static string TARGET_TYPE_CARD_5GET = "46";
	public static string TARGET_TYPE_SENIOR_CARD_5GET = "47";
	public static string TARGET_TYPE_CARD_UPGRADE = "48";
	
	public static string TARGET_TYPE_PAST_HIGHEST_POINT = "49";
	public static string TARGET_TYPE_WEEK_HIGHEST_POINT = "50";
	public static string TARGET_TYPE_CARD_GET_RANDOM = "51";
	public static string TARGET_TYPE_MANGET_OVER = "52";
	public static string TARGET_TYPE_SHIELD_OVER = "53";
	public static string TARGET_TYPE_DOUBLECION_OVER = "54";
	public static string TARGET_TYPE_ENLARGE_OVER = "55";
	
	public static string TARGET_TYPE_JUMP = "56";
	
	public static string TARGET_TYPE_COLLECTION_FLIGTH_ENERGY = "57";
	public static string TARGET_TYPE_MAGNET_EFFECTION = "58";
	public static string TARGET_TYPE_SHIELD_EFFECTION = "59";
	public static string TARGET_TYPE_DOUBLECOIN_EFFECTION = "60";
	public static string TARGET_TYPE_ENLARGE_EFFECTION = "61";
	
	public static string GET_REWARD_TASK_KEY = "GET_REWARD_TASK_KEY";
	
	public static string TASK_GET_REWARD_BADGELEVEL_KEY = "TASK_GET_REWARD_BADGELEVEL_KEY";
	/// <summary>
	/// Storage keys; the per-task ones are joined with the task id, e.g. TASK_PROGRESS_KEY with id
	/// 1007 gives "TASK_PROGRESS_KEY1007".
	/// </summary>
	private static string DAILY_TASK_DATE_KEY = "DAILY_TASK_DATE_KEY";	
	private static string DAILY_TASK_LIST_KEY = "DAILY_TASK_LIST_KEY";
	private static string MAIN_TASK_STEP_KEY = "MAIN_TASK_STEP_KEY";
	private static string TASK_PROGRESS_KEY = "TASK_PROGRESS_KEY";
	private static string TASK_ISCOMPLETE_KEY = "TASK_ISCOMPLETE_KEY";
	private static string TASK_IS_GET_REWARD_KEY = "TASK_IS_GET_REWARD_KEY";
	private static string DAILY_TASK_REFRESH_COUNT_KEY = "DAILY_TASK_REFRESH_COUNT_KEY";
	private static string TASK_SERVICE_KEY = "TASK_SERVICE_KEY";	
	//-------------------------------------------------------------------------------
	 
	private static TaskService _sharedInstance;
	/// <summary>
	/// Lazily creates the instance on a new GameObject kept across scene loads; AddComponent runs
	/// Awake at once on an active object, so the returned service has already loaded its tasks and
	/// built its active buckets.
	/// </summary>
	public static ITaskService SharedTaskService
	{
		get
		{			
			// Unity's bool conversion treats a destroyed component as false, so a destroyed
			// instance is replaced rather than returned.
			if (!_sharedInstance) 
			{
				GameObject go = new GameObject("Default TaskService");
				DontDestroyOnLoad(go);
				_sharedInstance = go.AddComponent<TaskService>();                       
			}
			return _sharedInstance;
		}		
	}
   
	/// <summary>
	/// Order matters: BuildCurrentActiveTasks reads allTasks and the type lists that LoadAllTasks
	/// fills.
	/// </summary>
	void Awake () 
	{
		LoadAllTasks();
		Initailize();
		BuildCurrentActiveTasks();
	}
	//-------------------------------------------------------------------------------
	public void Initailize() 
	{
		
	}
	//-------------------------------------------------------------------------------
	public void LoadAllTasks()
	{        
		// Row 0 is skipped as a header and parsing stops at the first empty line; rows split on
		// tabs and spaces, so every column, the description included, must be a single token.
		// Columns: 0 id, 1 type name, 2 mode bits, 3 to 6 character ids with -1 for none, 7
		// disposable flag, 8 target type, 9 target count, 10 description, then reward type and
		// count pairs.
		allTasks = new Dictionary<int,Task>();    
		mainTasks = new List<Task>();	
		dailyTasks = new List<Task>();	
		badgeTasks = new List<Task>();
		allTasksTextData = (TextAsset)Resources.Load("TaskListEX");
		string[] taskString =allTasksTextData.text.Split('\n');
		int countTaskNumber = 0;
		// Finds the first empty line: if line i is empty the parsing loop runs up to i inclusive,
		// where its Trim check breaks; with no empty line every line is parsed. A line holding
		// only "\r" is not empty here but is caught by that Trim check.
		for (int i = 0; i < taskString.Length; i++) 
		{
			if (taskString[i].Length == 0) 
			{
				countTaskNumber = i + 1;
				break;
			}
			else
			{
				countTaskNumber = taskString.Length;
			}
		}
		for (int i = 1; i < countTaskNumber; i++) 
		{
			IList<Reward> rewardsbag = new List <Reward> ();
			Task oneTask = new Task();
			oneTask.characters = new HashSet<int>();
			if(taskString[i].Trim().Length == 0)
				break;
			string[] taskOneByOne = taskString[i].Split(new char []{'\t', ' '}); 
			taskOneByOne = DeleteStringBlank.DeleteBlank(taskOneByOne);
			int countNumber = 0;
			// Counts tokens up to the first empty one, which bounds the reward pairs read below.
			for (int j = 0; j < taskOneByOne.Length; j++)
			{
				if (taskOneByOne[j].Length == 0) 
				{
					countNumber = j;
					break;
				}
				else
				{
					countNumber = taskOneByOne.Length;
				}
			}

			// int.Parse throws FormatException on a non-numeric column, which aborts LoadAllTasks
			// for the whole table.
			int userID = int.Parse(taskOneByOne [0].ToString ());
			oneTask.id = userID;
			
			int targetMode = int.Parse(taskOneByOne[2]);
			oneTask.targetMode = targetMode;
			
			// Columns 3 to 6 hold up to four required character ids; -1 marks an unused slot, and
			// an empty set means no lineup requirement in OnKPIChanged.
			for (int j = 3; j < 7; j++) 
			{
				int tempNumber = int.Parse(taskOneByOne[j]);
				if (tempNumber != -1)
				{
					oneTask.characters.Add(tempNumber);
				}
			}
			
			
			
			// Only the value 1 marks a task disposable; ResetDisposableTasks zeroes such tasks'
			// progress while they are incomplete.
			int wetherForever = int.Parse(taskOneByOne[7]);
			if (wetherForever == 1)
			{
				oneTask.isDisposable = true;
			}
			else
			{
				oneTask.isDisposable = false;
			}
			
			string targetType = taskOneByOne [8];
			oneTask.targetType = targetType;
			
			
			int targetCount = int.Parse(taskOneByOne[9]);
			oneTask.targetCount = targetCount;
			
			string discText = taskOneByOne[10];
			oneTask.disc = discText;
			
			// Each reward takes two columns after the 11 fixed ones; for example 15 tokens give
			// (15 - 11) / 2 = 2 rewards read from columns 11-12 and 13-14, and an odd leftover
			// token is ignored. Daily tasks need at least one reward, because daily selection
			// reads rewards[0].
			int rewardTypeNumber = (countNumber - 11) / 2;
			for (int k = 0 ; k < rewardTypeNumber; k ++)
			{
				Reward rewardOneType = new Reward ();
				string rewardTypeString = taskOneByOne [11 + k * 2];
				rewardOneType.rewardType = rewardTypeString;
				
				int rewardNuberint = int.Parse(taskOneByOne[12 + k * 2]);
				rewardOneType.rewardCount = rewardNuberint;
				
				rewardsbag.Add(rewardOneType);
			}
			
			oneTask.rewards = rewardsbag;
			
			string tasktypeString = taskOneByOne[1];

	
			
			// Skill rows go only into allTasks; any other unknown type is logged and still stored
			// in allTasks with the default taskType.
			if (tasktypeString == "MAIN_TASK") 
			{
				oneTask.taskType = TaskType.MAIN_TASK;
				mainTasks.Add(oneTask);
			}
			else if( tasktypeString == "DAILY_TASK") 
			{
				oneTask.taskType = TaskType.DAILY_TASK;
				dailyTasks.Add(oneTask);
			}
			else if( tasktypeString == "BADGE_TASK") 
			{
				oneTask.taskType = TaskType.BADGE_TASK;
				badgeTasks.Add(oneTask);
			}
			else if( tasktypeString == "SKILL_TASK")
			{
				oneTask.taskType = TaskType.SKILL_TASK;
			}
			else
			{
				Debug.Log("Type Not Contain");
			}
            
            
            
			// Dictionary.Add throws ArgumentException on a repeated id, so ids must be unique
			// across the table.
			allTasks.Add(oneTask.id,oneTask);
			
		}       
        

		
   }
	//-------------------------------------------------------------------------------
	public int  GetTaskProgressCurrentCount(int id)
	{
		// Returns 0 for a task that has never stored progress, without writing the key.
		string key = TASK_PROGRESS_KEY + id;	
		if (!PreviewLabs.PlayerPrefs.HasKey(key))
		{
			return 0;
		}
		int taskProgressCurrentCount = PreviewLabs.PlayerPrefs.GetInt(key);
		return taskProgressCurrentCount;
	}
	//-------------------------------------------------------------------------------
	public void  SetTaskProgressCurrentCount(int id, int count)
	{
		string key = TASK_PROGRESS_KEY + id;		
		PreviewLabs.PlayerPrefs.SetInt(key, count, false);
	}
	//-------------------------------------------------------------------------------
	public bool  GetTaskIsComplete(int id)
	{
		// A missing flag is written as false before returning, so later reads find the key.
		string key = TASK_ISCOMPLETE_KEY + id;	
		if (!PreviewLabs.PlayerPrefs.HasKey(key))
		{
			PreviewLabs.PlayerPrefs.SetBool(key, false, true);
            return false;
		}
		bool boolnumber = PreviewLabs.PlayerPrefs.GetBool(key);	
		return boolnumber;
	}
	//-------------------------------------------------------------------------------
	public void  SetTaskIsComplete(int id, bool boolnumber)
	{
		string key = TASK_ISCOMPLETE_KEY + id;		
		PreviewLabs.PlayerPrefs.SetBool(key, boolnumber, true);
	}
	//-------------------------------------------------------------------------------
	
	public bool  GetTaskIsGetReward(int id)
	{
		// Same default-to-false write as GetTaskIsComplete, then reads the value back.
		string key = TASK_IS_GET_REWARD_KEY + id;	
		if (!PreviewLabs.PlayerPrefs.HasKey(key))
		{
			PreviewLabs.PlayerPrefs.SetBool(key, false, true);
		}
		return PreviewLabs.PlayerPrefs.GetBool(key);
	}
	//-------------------------------------------------------------------------------
	public void  SetTaskIsGetReward(int id, bool boolnumber)
	{
		string key = TASK_IS_GET_REWARD_KEY + id;		
		PreviewLabs.PlayerPrefs.SetBool(key, boolnumber, true);
	}
	//-------------------------------------------------------------------------------
	public Task GetAssignTask(int id)
	{
		// Throws KeyNotFoundException for an id not in the table.
		Task assignTask = allTasks[id];
		return assignTask;
	}
	//-------------------------------------------------------------------------------
	private IList<Task> InitializeDailyList()
	{		
		// Clears progress, completion and reward flags for every daily task in the table, not only
		// the ones chosen, so a new set starts every daily task from zero.
		IList<Task> dailylist = new List<Task>();
		for (int i = 0; i < dailyTasks.Count; i++) 
		{
			SetTaskProgressCurrentCount(dailyTasks[i].id, 0);
			SetTaskIsComplete(dailyTasks[i].id, false);
			SetTaskIsGetReward(dailyTasks[i].id, false);	
		}
		
		// Slot 0 is filled first with a task whose first reward type is "t009", later slots only
		// with other tasks; RefreshDailyTasks relies on position 0 being that slot. Random.Range
		// with int arguments excludes the upper bound, and the draws need at least one daily task
		// to index.
		IList<int> dailyIdList = new List<int>();
		int currentRandomNumber;
		int loopCordon1 = 0;
		while (dailyIdList.Count < 1 && loopCordon1 < 100) // boss task 
		{
			loopCordon1 ++ ;
            currentRandomNumber = Random.Range(0, dailyTasks.Count);
			
			if (!dailyIdList.Contains(dailyTasks[currentRandomNumber].id) && dailyTasks[currentRandomNumber].rewards[0].rewardType == "t009")
			{
				dailyIdList.Add(dailyTasks[currentRandomNumber].id);
			}              
		}
			

		// After 100 draws the loop stops, so the returned list can be shorter than
		// dailyTasksNumber, for example when no daily task has a "t009" first reward.
		if(loopCordon1 >= 100)
		{
			Debug.LogError("Loop >=  100 !!!!!");
		}
		
		
		int loopCordon = 0;
		// Draws continue until dailyTasksNumber ids are chosen; the Contains check rejects
		// repeats, so with the default 4 the result is one "t009" task and three distinct others.
		while(dailyIdList.Count < dailyTasksNumber && loopCordon < 100) //normal task 
		{
			loopCordon ++ ;
			currentRandomNumber = Random.Range(0, dailyTasks.Count);
			
			if (!dailyIdList.Contains(dailyTasks[currentRandomNumber].id) && dailyTasks[currentRandomNumber].rewards[0].rewardType != "t009")
			{
				dailyIdList.Add(dailyTasks[currentRandomNumber].id);
			}              
		}

		
		
		if(loopCordon >= 100)
		{
			Debug.LogError("Loop >=  100 !!!!!");
		}
		
		
		
		for (int i = 0; i < dailyIdList.Count; i++) 
		{
			dailylist.Add(allTasks[dailyIdList[i]]);
		}
		return dailylist; 
        
	}    
	//-------------------------------------------------------------------------------
	public IList<Task> GetTodayDailyTasks()
	{
		// The stored date is midnight of the day it was set, so the absolute gap stays under one
		// day until the next midnight: stored day D 00:00 and now D 23:59 gives 0.999 days and
		// keeps the list, while D+1 00:30 gives 1.02 days and rolls a new set. SetDailyTaskDate
		// and Convert.ToDateTime both use the current culture's date format.
		System.DateTime aux = System.DateTime.Now;
		System.TimeSpan now = new System.TimeSpan(aux.Ticks); // storing the date and converting it to TimeSpan type for the subtraction
		
		System.DateTime storedDate = System.Convert.ToDateTime(GetDailyTaskDate());  // getting the stored date and converting it to TimeSpan as well
		System.TimeSpan storedDateConvert = new System.TimeSpan(storedDate.Ticks);
		
		System.TimeSpan aux2 = storedDateConvert.Subtract(now).Duration(); // calculating the total days pass by the last
		
		
		IList<Task> uneratedDailyList = new List<Task>();
		// Same day: rebuilds the Task list from the stored ids, generating a new set only if none
		// are stored; that path resets neither the refresh count nor the date. The list is written
		// back on every call, so each caller of this method also writes to PlayerPrefs.
		if(aux2.TotalDays < 1)
		{
			IList<int> dailiyIdList = GetDailyTaskIDList();
			for (int n = 0; n < dailiyIdList.Count; n++) 
			{
				uneratedDailyList.Add(allTasks[dailiyIdList[n]]);
			}
			
			if (dailiyIdList.Count <= 0) 
			{
				uneratedDailyList = InitializeDailyList();
			}		
			SetDailyTaskIDList(uneratedDailyList);
			return uneratedDailyList;
		}
		else
		{
			// New day: rolls a fresh set, resets the refresh count and stamps today's date, so
			// later calls within the day take the branch above.
			uneratedDailyList = InitializeDailyList();
			SetDailyTaskRefreshCount(0);
			SetDailyTaskIDList(uneratedDailyList);
			SetDailyTaskDate();
			return uneratedDailyList;
		}
	}
	
	public bool CheckDailyTasksAreGetReward()
	{
		// Returns true for an empty daily list, since no task fails the check.
		IList<Task> currentDailyTasks = GetTodayDailyTasks();
		for(int i = 0;i < currentDailyTasks.Count;++i)
		{
			if(!GetTaskIsGetReward(currentDailyTasks[i].id))
			{
				return false;
			}
		}
		return true;
	}
	//-------------------------------------------------------------------------------
	public void RefreshDailyTasks()
	{
		// Only a set with at least one incomplete task can be rerolled; completed tasks keep their
		// positions.
		if (!GetCanRefreshDailyTasks()) 
		{
			return;
		}
		
		IList<int> RefreshOffList = new List<int>();
		IList<int> RefreshOnList = new List<int>();
		IList<Task> ModeDailyList = GetTodayDailyTasks(); // getting current daily list
		
		bool boolean;
		IList<Task> NotCompleteList = new List<Task>();
		IList<int> tempIndex = new List<int>();
		// tempIndex keeps the positions of incomplete tasks so each replacement lands in the same
		// slot, which keeps the "t009" task at position 0.
		for (int i = 0; i < ModeDailyList.Count; i++) 
		{
			boolean = GetTaskIsComplete(ModeDailyList[i].id); // check the item is complete or not
			if (!boolean) 
			{
				tempIndex.Add(i);			// put current daily task 
				NotCompleteList.Add(ModeDailyList[i]);	//put current daily task task not complete, into NotComepleteList
				RefreshOffList.Add(ModeDailyList[i].id); // put all should be off task id into RefreshList
			}			
		}
		// Progress of the outgoing tasks is cleared; their completion and reward flags are left as
		// stored.
		for (int i = 0; i < NotCompleteList.Count; i++)
		{
			SetTaskProgressCurrentCount(NotCompleteList[i].id, 0);
		}
		
		// Seeded with the current ids, outgoing ones included, so the Contains check below cannot
		// draw back a task being replaced or one already placed in this refresh.
		IList<int> tempDailyTaskIdList = new List<int>();	// put all current daily tasks into tempDailyTaskIdList
		for (int i = 0; i < ModeDailyList.Count; i++) 
		{
			tempDailyTaskIdList.Add(ModeDailyList[i].id); 
		}
		
		// The count is incremented here and reset only on a new day in GetTodayDailyTasks; nothing
		// in this class compares it to a limit.
		int oldRefreshCount = GetDailyTaskRefreshCount();
		SetDailyTaskRefreshCount(oldRefreshCount + 1);
	
		int randomNumber;
		for (int i = 0; i < tempIndex.Count; i++) 
		{
			int isCorrect = 1;
			// Position 0 must be refilled with another "t009" task and other positions with
			// non-"t009" tasks, mirroring InitializeDailyList; each slot gets up to 100 draws, and
			// a slot with no match keeps its old id.
			if(tempIndex[i] == 0) //boss
			{
				int loopCordon = 0;
				while (isCorrect == 1 && loopCordon < 100)
				{
					loopCordon ++ ;
					randomNumber = Random.Range(0, dailyTasks.Count);
					if (!tempDailyTaskIdList.Contains(dailyTasks[randomNumber].id) && dailyTasks[randomNumber].rewards[0].rewardType == "t009")
					{
						tempDailyTaskIdList[tempIndex[i]] = dailyTasks[randomNumber].id;
						RefreshOnList.Add(dailyTasks[randomNumber].id);
						isCorrect --;
					}
				}
				if(loopCordon >= 100)
				{
					Debug.LogError("Loop >=  100 !!!!!");
				}
			}else
			{
				
				int loopCordon = 0;
				while (isCorrect == 1 && loopCordon < 100)
				{
					loopCordon ++ ;
					randomNumber = Random.Range(0, dailyTasks.Count);		// get random number
					if (!tempDailyTaskIdList.Contains(dailyTasks[randomNumber].id) && dailyTasks[randomNumber].rewards[0].rewardType != "t009") // check the task already exists in dailylist or not
					{
						tempDailyTaskIdList[tempIndex[i]] = dailyTasks[randomNumber].id;
						RefreshOnList.Add(dailyTasks[randomNumber].id);
						isCorrect --;
					}
				}
				if(loopCordon >= 100)
				{
					Debug.LogError("Loop >=  100 !!!!!");
				}
			}
		}		
		
		// Outgoing ids leave their buckets before incoming ones are added, and ActualAddActiveTask
		// sets the starting progress of each new task.
		ReduceUnactiveTask(RefreshOffList);
		AddActiveTask(RefreshOnList);
		
		// Writes the list directly instead of through SetDailyTaskIDList, since it holds ids
		// rather than Task objects.
		string json = JsonMapper.ToJson(tempDailyTaskIdList);
		PreviewLabs.PlayerPrefs.SetString(DAILY_TASK_LIST_KEY, json, true);		
	}
	//-------------------------------------------------------------------------------
	public bool GetCanRefreshDailyTasks()
	{
		// True as soon as one of today's tasks is incomplete; an empty list gives false.
		IList<Task> CurrentTodayDailyTask = new List<Task>();
		CurrentTodayDailyTask = GetTodayDailyTasks();
		bool boolNumber;
		for (int i = 0; i < CurrentTodayDailyTask.Count; i++) 
		{
			boolNumber = GetTaskIsComplete(CurrentTodayDailyTask[i].id);
			if (!boolNumber) 
			{
				return true;
			}
		}
		return false;
	}
	//-------------------------------------------------------------------------------
	private string GetDailyTaskDate()
	{
		// Holds the string written by SetDailyTaskDate, parsed back in GetTodayDailyTasks.
		string dateString = PreviewLabs.PlayerPrefs.GetString(DAILY_TASK_DATE_KEY);
		return dateString;		
	}
	//-------------------------------------------------------------------------------
	private void SetDailyTaskDate()
	{
		// Stores only the date part, midnight of today, which makes the one-day test in
		// GetTodayDailyTasks flip at the next midnight.
		PreviewLabs.PlayerPrefs.SetString(DAILY_TASK_DATE_KEY, System.DateTime.Now.Date.ToString(), true);
	}
	//-------------------------------------------------------------------------------
	private IList<int> GetDailyTaskIDList()
	{		
		// The stored value is a JSON array of ids; each element is turned back into an int through
		// its string form.
		string json = PreviewLabs.PlayerPrefs.GetString(DAILY_TASK_LIST_KEY);
		JsonData dailyTaskIDListJsondata = JsonMapper.ToObject(json);
		IList<int> dailyTaskIdList = new List<int>();
		for (int i = 0; i < dailyTaskIDListJsondata.Count; i++) 
		{
			dailyTaskIdList.Add(int.Parse(dailyTaskIDListJsondata[i].ToString()));
		}
		return dailyTaskIdList;
	}
	//-------------------------------------------------------------------------------
	private void SetDailyTaskIDList(IList<Task> tasks)
	{
		// Only ids are persisted; GetTodayDailyTasks maps them back to Task objects through
		// allTasks.
		IList<int> tempshortList = new List<int>();
		for (int i = 0; i < tasks.Count; i++) 
		{
			tempshortList.Add(tasks[i].id);
		}
		
		
		string json = JsonMapper.ToJson(tempshortList);
		PreviewLabs.PlayerPrefs.SetString(DAILY_TASK_LIST_KEY, json, true);
	}
	//-------------------------------------------------------------------------------
	public int GetDailyTaskRefreshCount()
	{
		// A missing count is stored as 0 before reading.
		if (!PreviewLabs.PlayerPrefs.HasKey(DAILY_TASK_REFRESH_COUNT_KEY)) 
		{
			PreviewLabs.PlayerPrefs.SetInt(DAILY_TASK_REFRESH_COUNT_KEY, 0, true);
		}
		int refreshcount = PreviewLabs.PlayerPrefs.GetInt(DAILY_TASK_REFRESH_COUNT_KEY); 
		return refreshcount;
	}
	//-------------------------------------------------------------------------------
	public void SetDailyTaskRefreshCount(int detal)
	{
		PreviewLabs.PlayerPrefs.SetInt(DAILY_TASK_REFRESH_COUNT_KEY, detal, true);		
	}
	//-------------------------------------------------------------------------------
	public bool GetDailyTaskTipMessage()
	{
		// Same answer as GetCanRefreshDailyTasks, but scans the whole list instead of stopping at
		// the first incomplete task.
		bool tipDailyTaskBool = false;
		IList<Task> currentdaiylTasks = GetTodayDailyTasks();
		for (int i = 0; i < currentdaiylTasks.Count; i++)
		{
			if (!GetTaskIsComplete(currentdaiylTasks[i].id)) 
			{
				tipDailyTaskBool = true;
			}
		}
		return tipDailyTaskBool;
	}
	//-------------------------------------------------------------------------------
	public IList<Task> GetBadgeTasks(int badgeLevel)
	{
		// Levels map to fixed slices of badgeTasks: 0 takes index 0, 1 takes 1-2, 2 takes 3-5, 3
		// takes 6-9 and 4 takes 10-13, so level 4 needs at least 14 badge rows. Any other level is
		// logged and yields an empty list.
		IList<Task> badgeTasksList = new List<Task>();
		if (badgeLevel == 0) 
		{
			badgeTasksList.Add(allTasks[badgeTasks[0].id]);
		}

		else if (badgeLevel == 1) 
		{
			badgeTasksList.Add(allTasks[badgeTasks[1].id]);
			badgeTasksList.Add(allTasks[badgeTasks[2].id]);
		}

		else if (badgeLevel == 2) 
		{
			badgeTasksList.Add(allTasks[badgeTasks[3].id]);
			badgeTasksList.Add(allTasks[badgeTasks[4].id]);
			badgeTasksList.Add(allTasks[badgeTasks[5].id]);
		}

		else if (badgeLevel == 3) 
		{
			badgeTasksList.Add(allTasks[badgeTasks[6].id]);
			badgeTasksList.Add(allTasks[badgeTasks[7].id]);
			badgeTasksList.Add(allTasks[badgeTasks[8].id]);
			badgeTasksList.Add(allTasks[badgeTasks[9].id]);
		}
		else if (badgeLevel == 4)
		{
			badgeTasksList.Add(allTasks[badgeTasks[10].id]);
			badgeTasksList.Add(allTasks[badgeTasks[11].id]);
			badgeTasksList.Add(allTasks[badgeTasks[12].id]);
			badgeTasksList.Add(allTasks[badgeTasks[13].id]);
		}
		else
		{
			Debug.LogError("Level out of range");
		}

		return badgeTasksList;
	}
	//-------------------------------------------------------------------------------
	public Task GetMainTasks()
	{		
		// The stored step indexes mainTasks in table order; a step at or past the number of main
		// tasks throws ArgumentOutOfRangeException.
		int mainTaskStep = GetMainTasksStep();
		Task currentMainTask = mainTasks[mainTaskStep];	
		return currentMainTask;
	}	
	//-------------------------------------------------------------------------------
	public int GetMainTasksStep()
	{
		// A missing step is stored as 0, so a new player starts at the first main row.
		if (!PreviewLabs.PlayerPrefs.HasKey(MAIN_TASK_STEP_KEY)) 
		{
			PreviewLabs.PlayerPrefs.SetInt(MAIN_TASK_STEP_KEY, 0, true);
		}
		int taskStep = PreviewLabs.PlayerPrefs.GetInt(MAIN_TASK_STEP_KEY); 
		return taskStep;
	}
	//-------------------------------------------------------------------------------
	public void SetMainTasksStep(int detal) 
	{
		PreviewLabs.PlayerPrefs.SetInt(MAIN_TASK_STEP_KEY, detal, true);		
	}
	//-------------------------------------------------------------------------------
	public void BuildCurrentActiveTasks()
	{
        // Rebuilds the buckets from scratch, discarding any event or skill tasks added earlier.
        Debug.Log("build current active tasks!");
		currentActiveTasks = new Dictionary<string, IList<Task>>();
		
		int badgeLevel = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel(); // get badgeLevel
        
		IList<Task> badgeTasksList = GetBadgeTasks(badgeLevel); //get badgeList
		
		// Only the first incomplete task of the current badge level becomes active; later tasks of
		// that level can become active only on a later rebuild.
		int badgeTaskId = -1;
		for (int i = 0; i < badgeTasksList.Count; i++) 
		{
			if (!GetTaskIsComplete(badgeTasksList[i].id))  // we only check 1 gold badge but not all task, so breack
			{
				badgeTaskId = badgeTasksList[i].id;
				break;
			}
		}
		if(badgeTaskId != -1)
		{
			Debug.Log("add badge task to active tasks "+badgeTaskId);
			ActualAddActiveTask(allTasks[badgeTaskId]);
		}
				

		int [] lineupTasksList = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		//add main task to currentActiveTasks	
		ActualAddActiveTask(GetMainTasks());
		
		//get raw current daily tasks list from prefs and add to daily list
		IList<Task> dailyList;
		// Unlike the main task above, which is added even when complete, only incomplete daily
		// tasks are activated; OnKPIChanged itself skips completed non-skill tasks.
		dailyList = GetTodayDailyTasks();		
		
		for (int i = 0; i < dailyList.Count; i++) 
		{
			if (!GetTaskIsComplete(dailyList[i].id)) 
			{
				ActualAddActiveTask(allTasks[dailyList[i].id]);
			}
		}
	}
	//-------------------------------------------------------------------------------
	public void AddEventMilestoneTask(Task addTask)
	{
		
		// Event tasks join the bucket of their target type like any other;
		// ReduceEventMilestoneTask takes them out by their EVENT_MILESTONE_TASK type.
		ActualAddActiveTask(addTask);
	}
	//-------------------------------------------------------------------------------
	public void ReduceEventMilestoneTask()
	{
		//remove event task
		foreach (string key in currentActiveTasks.Keys) 
		{
			// Matches are collected first and removed afterwards, because removing from a list
			// while a foreach walks it throws InvalidOperationException; changing the lists leaves
			// the dictionary's keys untouched, so the outer loop is unaffected.
			List<Task> assignedTasks = new List<Task>();
			foreach (Task oneTask in currentActiveTasks [key]) 
			{
				if (oneTask.taskType == TaskType.EVENT_MILESTONE_TASK) 
				{
					assignedTasks.Add(oneTask);
				}
			}
			foreach (Task item in assignedTasks) 
			{
				currentActiveTasks [key].Remove(item);
			}
		}
	}
	//------------------------------------------------------------------------------
    private  bool IsOwningTask(Task task)
    {
        // Target types whose starting progress is read from the game's current state when the task
        // becomes active, so a player who already meets the goal sees it complete at once.
        return task.targetType == TARGET_TYPE_CARD_UPGREDE || task.targetType == TARGET_TYPE_COMPLETE_TASK
            || task.targetType == TARGET_TYPE_GET_BADGE || task.targetType == TARGET_TYPE_CARD_EVOLUTION
            || task.targetType == TARGET_TYPE_PROP_UPGRADE || task.targetType == TARGET_TYPE_TAIL_UPGRADE
            || task.targetType == TARGET_TYPE_PET_UPGRADE;
    }
	/// <summary>
	/// Sets up a task's stored progress, then appends it to its target type bucket; nothing
	/// prevents duplicates, so a task added twice sits in the bucket twice and OnKPIChanged visits
	/// it twice.
	/// </summary>
	private void ActualAddActiveTask(Task task)
	{
		//read begin status
        if (IsOwningTask(task))
        {
            int beginNumber = 0;
            if (task.targetType == TARGET_TYPE_CARD_UPGREDE)
            {
                // A task with required characters passes 1 to GetLargestCharacterLevel and one
                // without passes -1.
                if (task.characters.Count > 0)
                {
                    beginNumber = ServiceFactory.SharedFactory.GetCardService().GetLargestCharacterLevel(1);
                }
                else
                {
                    beginNumber = ServiceFactory.SharedFactory.GetCardService().GetLargestCharacterLevel(-1);
                }
                SetTaskProgressCurrentCount(task.id, beginNumber);
            }
            else if (task.targetType == TARGET_TYPE_CARD_EVOLUTION)
            {
                beginNumber = ServiceFactory.SharedFactory.GetCardService().GetLargestCardStar();
                SetTaskProgressCurrentCount(task.id, beginNumber);
            }
            else if (task.targetType == TARGET_TYPE_PROP_UPGRADE)
            {
                IList<ToolInGame> tools = ServiceFactory.SharedFactory.GetToolService().GetAllToolsData();
                foreach (ToolInGame oneTool in tools)
                {
                    // Takes the highest tool level plus one; for levels 0, 2 and 1 the start is 3.
                    if (ServiceFactory.SharedFactory.GetToolService().GetToolLevel(oneTool.toolType) + 1 > beginNumber)
                    {
                        beginNumber = ServiceFactory.SharedFactory.GetToolService().GetToolLevel(oneTool.toolType) + 1;
                    }
                }
                SetTaskProgressCurrentCount(task.id, beginNumber);
            }
            else if (task.targetType == TARGET_TYPE_COMPLETE_TASK)
            {
                // Only task 2015 gets a start value here: 1 when every one of today's daily tasks
                // has reached its target count, else 0. For this and the badge branch, progress is
                // stored only if the start reaches the target below.
                if (task.id == 2015)
                {
                    bool isAllComplete = true;
                    IList<Task> dailyTasks = GetTodayDailyTasks();
                    foreach (Task dailyTask in dailyTasks)
                    {
                        if (dailyTask.targetCount > GetTaskProgressCurrentCount(dailyTask.id))
                        {
                            isAllComplete = false;
                        }
                    }
                    if (isAllComplete)
                    {
                        beginNumber = 1;
                    }
                }
            }
            else if (task.targetType == TARGET_TYPE_TAIL_UPGRADE)
            {
                IList<Tail> tails = ServiceFactory.SharedFactory.GetTailService().GetAllTails();
                foreach (Tail oneTail in tails)
                {
                    if (ServiceFactory.SharedFactory.GetTailService().GetTail(oneTail.id).level > beginNumber)
                    {
                        beginNumber = ServiceFactory.SharedFactory.GetTailService().GetTail(oneTail.id).level;
                    }
                }
                SetTaskProgressCurrentCount(task.id, beginNumber);
            }
            else if (task.targetType == TARGET_TYPE_PET_UPGRADE)
            {
                IList<Pet> pets = ServiceFactory.SharedFactory.GetPetDataService().GetAllPets();
                foreach (Pet onePet in pets)
                {
                    if (ServiceFactory.SharedFactory.GetPetDataService().GetPet(onePet.id).level > beginNumber)
                    {
                        beginNumber = ServiceFactory.SharedFactory.GetPetDataService().GetPet(onePet.id).level;
                    }
                }
                SetTaskProgressCurrentCount(task.id, beginNumber);
            }
            else if (TARGET_TYPE_GET_BADGE == task.targetType)
            {
                // Each listed badge task counts as met once the badge level reaches its threshold,
                // for example task 2025 at level 3 or higher starts at 1.
                int badgeLevel = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
                Debug.LogError("level" + badgeLevel);
                if (task.id == 2019 && badgeLevel >= 2)
                {
                    beginNumber = 1;
                }
                else if (task.id == 2025 && badgeLevel >= 3)
                {
                    beginNumber = 1;
                }
                else if (task.id == 2029 && badgeLevel >= 4)
                {
                    beginNumber = 1;
                }
                else if (task.id == 2035 && badgeLevel >= 5)
                {
                    beginNumber = 1;
                }
            }

            //if Task is already complete
            if (beginNumber >= task.targetCount)
            {
                // A start at or above the target clamps stored progress to the target and marks
                // the task complete, e.g. largest tail level 6 with target 5 stores 5; a target of
                // 0 or less is met by any start.
                SetTaskProgressCurrentCount(task.id, task.targetCount);
                SetTaskIsComplete(task.id, true);
            }
        }
        else
        {
            // Other tasks keep any stored progress, so rebuilding the buckets does not lose
            // counts; only a missing key is set to 0.
            string key = TASK_PROGRESS_KEY + task.id;
            if (!PreviewLabs.PlayerPrefs.HasKey(key))
            {
                SetTaskProgressCurrentCount(task.id, 0);
            }
        }

		//for active
		if(!currentActiveTasks.ContainsKey(task.targetType))
		{
			// Buckets are created on first use, which is why OnKPIChanged returns early for target
			// types that have none.
			currentActiveTasks.Add(task.targetType, new List<Task>());
		}			
		currentActiveTasks[task.targetType].Add(task);
				
	}
	//-------------------------------------------------------------------------------
	private void ActualReduceUnactiveTask(Task reduceTask)
	{
		// Throws KeyNotFoundException when the task's target type has no bucket; List.Remove drops
		// only the first equal entry.
		currentActiveTasks[reduceTask.targetType].Remove(reduceTask);
	}
	//-------------------------------------------------------------------------------
	public void AddActiveTask(IList<int> AddTasksIdList)
	{
		// Every id must exist in allTasks or the indexer throws.
		for (int i = 0; i < AddTasksIdList.Count; i++) 
		{
			Task addTask = allTasks[AddTasksIdList[i]];				
			ActualAddActiveTask(addTask);			
		}
		
	}
    public void AddSkillActiveTask(List<int> skilltasksid)
    {
        // Walks each bucket backward so removing at index i does not shift entries not yet
        // visited; all skill tasks are cleared before the given ids are added.
        foreach (string key in currentActiveTasks.Keys)
        {
            for (int i = currentActiveTasks[key].Count - 1; i >= 0; i--)
            {
                if (currentActiveTasks[key][i].taskType == TaskType.SKILL_TASK)
                {
                    ActualReduceUnactiveTask(currentActiveTasks[key][i]);
                }
            }
        }
        AddActiveTask(skilltasksid);
    }
    public void RemoveSkillTaskWithId(int taskid)
    {
        // Removes the first active task with this id from any bucket, whatever its type, then
        // stops.
        foreach (string key in currentActiveTasks.Keys)
        {
            for (int i = currentActiveTasks[key].Count - 1; i >= 0; i--)
            {
                if (currentActiveTasks[key][i].id == taskid)
                {
                    ActualReduceUnactiveTask(currentActiveTasks[key][i]);
                    return;
                }
            }
        }
    }
	//-------------------------------------------------------------------------------
	public void ReduceUnactiveTask(IList<int> ReduceTasksIdList)
	{
		// Looks up the bucket by the task's own target type and removes only the first entry with
		// the id; a missing bucket is logged and the id skipped.
		for (int i = 0; i < ReduceTasksIdList.Count; i++)
		{
			Debug.Log("noterror" +allTasks [ReduceTasksIdList [i]].targetType + " "+ReduceTasksIdList[i]);
			IList<Task> ModeTasksList = null;
			currentActiveTasks.TryGetValue(allTasks[ReduceTasksIdList[i]].targetType, out ModeTasksList);
			if (ModeTasksList == null)
			{
				Debug.LogError("<color=green>Current ACTIVE TASK doesn't have reduced task!!!!!!!!:</color>");
			}
			else
			{

				for (int j = 0; j < ModeTasksList.Count; j++) 
				{
					if (ModeTasksList[j].id == ReduceTasksIdList[i]) 
					{
						ActualReduceUnactiveTask(ModeTasksList[j]);
						break;
					}
				}
			}		
		}
		
	}
	//----------------------------------------------------------------------------------
	public void ResetDisposableTasks()
	{
		// Zeroes progress of active disposable tasks that are still incomplete; completed ones are
		// left as stored.
		foreach (KeyValuePair<string, IList<Task>> pair in currentActiveTasks) 
		{				
			foreach (Task task in pair.Value) 
			{
				if (task.isDisposable && !GetTaskIsComplete(task.id)) 
				{
					SetTaskProgressCurrentCount(task.id, 0);					
				}				
			}			
		}		
	}
    
	//-----------------------------------------------------------------------------------
	public void ResetOneTimeConditionTask()
	{
		// Zeroes tasks 1008, 1009 and 1012 only while they are active; OnKPIChanged counts these
		// ids only while the player is in flight.
		foreach (KeyValuePair<string, IList<Task>> pair in currentActiveTasks) 
		{				
			foreach (Task task in pair.Value) 
			{
				if (task.id == 1008 || task.id == 1009 || task.id == 1012) 
				{
					SetTaskProgressCurrentCount(task.id, 0);					
				}				
			}			
		}
	}
	//-----------------------------------------------------------------------------------	
	public void OnKPIChanged(string targetType, int amount)
	{
		// Events with no active bucket return before any service is queried.
		if (!currentActiveTasks.ContainsKey(targetType)) 
		{
			return;
		}
		if (targetType == TARGET_TYPE_JIELI) 
		{
			Debug.LogError(targetType.ToString());
		}
		int currentGameMode = ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
		
		int [] lineup = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		
		IList<Task> currentTasks = currentActiveTasks[targetType];
		for (int i = 0; i < currentTasks.Count; i++) 
		{
			// Completed tasks are skipped except skill tasks; a skill task with an accumulating
			// target and progress already at its target completes and fires again on any further
			// non-negative amount.
			if (!GetTaskIsComplete(currentTasks[i].id)||currentTasks[i].taskType == TaskType.SKILL_TASK) 
			{
				bool lineupOk = true;
				
				// Builds the cards of every lineup slot that is not -1; the card service is asked
				// once per slot for each task visited.
				IList<Card> currentCharacters = new List<Card>();
				for (int j = 0; j < lineup.Length; j++)
				{
					if(lineup[j] != -1)
					{
					Card tempCharacter = ServiceFactory.SharedFactory.GetCardService().GetCard(lineup[j]);
					currentCharacters.Add(tempCharacter);
					}
				}
				// Every required character must be on the lineup, and an empty requirement set
				// leaves lineupOk true; for example required {3, 5} with lineup characters {3, 7}
				// fails on 5.
				foreach (int characterId in currentTasks[i].characters) 
				{
                    Debug.Log(characterId + "wocanimei");
					bool hasThisCharacter = false;
					for (int t = 0; t < currentCharacters.Count; ++t) 
					{
                        Debug.Log(currentCharacters[t].characterId + "miao111111");
						if (currentCharacters[t].characterId == characterId) 
						{
							hasThisCharacter = true;
							break;
						}
					}

                    // For card upgrade and evolution targets the default card's character also
                    // counts as present, even when it is not in the lineup.
                    if (targetType == TARGET_TYPE_CARD_UPGREDE || targetType == TARGET_TYPE_CARD_EVOLUTION)
                    {
						if(ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().characterId == characterId)
                        {
                            hasThisCharacter = true;
                        }
                    }

					
					if (!hasThisCharacter) 
					{
						lineupOk = false;
						Debug.Log(lineupOk);
						break;
					}					
				}
				
				// The mode check is a bitwise AND: current mode 2 with targetMode 3 gives 2 and
				// passes, with targetMode 1 gives 0 and fails, and a targetMode of 0 never passes.
				if (lineupOk && (currentGameMode & currentTasks[i].targetMode) > 0) 
				{
					int currentProgress = GetTaskProgressCurrentCount(currentTasks[i].id);
					// By default progress accumulates: progress 3, amount 2 and target 5 complete
					// the task.
					bool isComplete = (amount + currentProgress) >= currentTasks[i].targetCount;
					// This chain stops at its first match, so a task matching an earlier branch
					// never reaches the id checks further down; each continue skips the task
					// without changing its progress.
					if (currentTasks[i].id == 1007) 
					{
						// Task 1007 counts only when the player has no DoubleCoinManager or its
						// duration is not negative.
						DoubleCoinManager doubleCoin = Player.sharedPlayer().GetComponent<DoubleCoinManager>();
						if (doubleCoin != null && Player.sharedPlayer().GetComponent<DoubleCoinManager>().GetDuration() < 0) 
						{
							continue;
						}
						

					}
					else if (currentTasks[i].targetType == TARGET_TYPE_CARD_UPGREDE
                            || currentTasks[i].targetType == TARGET_TYPE_CARD_EVOLUTION
                            || currentTasks[i].targetType == TARGET_TYPE_PROP_UPGRADE
                            || currentTasks[i].targetType == TARGET_TYPE_TAIL_UPGRADE
						    || currentTasks[i].targetType == TARGET_TYPE_SCORE
                            || TARGET_TYPE_SCORE_ADDITION == currentTasks[i].targetType
                            || TARGET_TYPE_PET_UPGRADE == currentTasks[i].targetType
                            || TARGET_TYPE_GET_BADGE == currentTasks[i].targetType
                            || currentTasks[i].targetType == TARGET_TYPE_COMPLETE_TASK)
					{
                        // These types report an absolute value, so completion compares the amount
                        // alone; a score of 800 against a target of 1000 is not complete whatever
                        // earlier scores were.
                        isComplete = amount >= currentTasks[i].targetCount;
                        // Treating the stored progress as 0 makes the store below write amount
                        // itself. Example: progress 3, amount 5, target 10 gives a stored 5.
                        currentProgress = 0;
					}
                    else if (currentTasks[i].id == 1008 || currentTasks[i].id == 1009 || currentTasks[i].id == 1012 || currentTasks[i].id == 2035 ||currentTasks[i].id==3008 || currentTasks[i].id==3009)
					{

						// These ids count only while the player is in flight.
						if (!Player.sharedPlayer().isFlight) 
						{
							continue;
						}
					}
					else if (currentTasks[i].id == 1013) 
					{
						// Task 1013 counts only while the player's MagnetManager duration is not
						// negative.
						if (Player.sharedPlayer().GetComponent<MagnetManager>().GetDuration() < 0) 
						{
							continue;
						}
					}
					else if (currentTasks[i].id == 1011)
					{
						if (!Player.sharedPlayer().isFlight) 
						{
							continue;
						}
					}
					else if (currentTasks[i].targetType == TARGET_TYPE_STAR_GAME_CLASSIC) 
					{
						// Classic-mode tasks 2007, 2021, 2026, 2031 and 2029 each add one
						// condition: team number 2, last event type 0, a pet in use, last event
						// type 1, or last event type 0, 1 or 2.
						if (currentTasks[i].id == 2007) 
						{
							if (ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber() != 2) 
							{
								continue;
							}
						}
						else if (currentTasks[i].id == 2021)
						{
							if (ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId()).eventType != 0)
							{
								continue;
							}
						}
						else if(currentTasks[i].id == 2026)
						{
							if(ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet() == null){
								continue;
							}
						}
						else if (currentTasks[i].id == 2031) 
						{
							if (ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId()).eventType != 1) 
							{
								continue;
							}
						}
						else if (currentTasks[i].id == 2029)
						{
							// In C#, continue inside a switch applies to the enclosing for loop,
							// so event types other than 0, 1 and 2 skip this task.
							switch (ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(ServiceFactory.SharedFactory.GetEventLocalService().ReadLastUnderwayEventId()).eventType)
							{
							case 0:
								break;
							case 1:
								break;
							case 2:
								break;
							default:
								continue;
							}
						}
					}
					
					
					
					// Completion stores the target count, not amount plus progress, so stored
					// progress never exceeds the target.
					if (isComplete) 
					{
						SetTaskProgressCurrentCount(currentTasks[i].id, currentTasks[i].targetCount);
						SetTaskIsComplete(currentTasks[i].id, true);

						// Skill tasks fire their skill on every completion reached here.
						if(currentTasks[i].taskType == TaskType.SKILL_TASK)
						{
							ServiceFactory.SharedFactory.GetSkillService().FireSkillWithTaskID(currentTasks[i].id);
						}

                        // Badge completion tweens the player's clockScale to 0 over one second,
                        // posts the challenge page notification, marks the badge task complete in
                        // the badge service and fires the task's skill.
                        if (currentTasks[i].taskType == TaskType.BADGE_TASK)
                        {
                            HOTween.To(Player.sharedPlayer(),1f,new TweenParms().Prop("clockScale",0));
                            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CHALLENGE_PAGE_SHOW);
							ServiceFactory.SharedFactory.GetBadgeService().SetCompleteBadgeTask(true);
							ServiceFactory.SharedFactory.GetSkillService().FireSkillWithTaskID(currentTasks[i].id);  
							
							
							// Guide index 10 or 11 is set back to index 10 with step 9.
							if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 10 || ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 11)
							{
								ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(10);
								ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(9);
							}
                        }
						

						// When a daily task completes, every task of today's set is checked
						// against its target count; if all are reached, a completion event of 1 is
						// reported, which completes any active, incomplete COMPLETE_TASK passing
						// the lineup and mode checks whose target is 1 or less, since that type is
						// compared without accumulation.
						if (currentTasks[i].taskType == TaskType.DAILY_TASK) 
						{
							IList<Task> tdailyTasks = GetTodayDailyTasks();
							bool allDailyReached = true;
							foreach (Task oneTask in tdailyTasks)
							{
								if (oneTask.targetCount > GetTaskProgressCurrentCount(oneTask.id))
								{
									allDailyReached = false;
									break;
								}
							}
							if (allDailyReached)
							{
								// This recursive call visits only the COMPLETE_TASK bucket; the
								// outer loop walks its own list by index and carries on
								// afterwards.
								OnKPIChanged(TARGET_TYPE_COMPLETE_TASK, 1);
							}
						}
						
					}
					else
					{
						// Stores the new running total; for the absolute types above
						// currentProgress was set to 0, so the stored value can go down as well as
						// up.
						SetTaskProgressCurrentCount(currentTasks[i].id, amount + currentProgress);
					}
						
					
				}
			}
		}
	}	
}
