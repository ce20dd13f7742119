/*
 * Builds and drives the badge challenge page. Awake subscribes to the show and hide notifications;
 * Start subscribes to the start-challenge and refresh-time notifications and fetches the services.
 * BadgePanelShow instantiates the page prefab, caches its panels through InitializeData, then
 * calls RefreshBadgeTask, which shows either the able or the unable panel. RefreshAblePage finds
 * the first unfinished task of the badge level, syncs the recorded active task with the badge
 * service and rebuilds the task rows. Coroutines post UI_SHOW_CHALLANGE_BALL and play completion
 * marks. StartChallange spends one ball, plays an effect and starts the challenge game mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BadgePageController : MonoBehaviour {
	/// <summary>
	/// These are the keys of the notification data table; ActiveBadgeTaskController reads both of
	/// them back.
	/// </summary>
	public static string FIRST_UNCOMPLETE_TASK_ID_KEY = "FIRST_UNCOMPLETE_TASK_ID_KEY";
	public static string BADGE_TASK_IS_NEW_KEY = "BADGE_TASK_IS_NEW_KEY";

	private ITaskService taskService;
	private IBadgeService badgeService;
	private IChallangeBallService challangeBallService;
	private GameObject badgeActiveController;
	private GameObject preloader;

	/// <summary>
	/// The top row sits here; later rows step down 43 units per normal row and 88 per active row.
	/// </summary>
	private Vector3 InitialPosition = new Vector3(0, 80, 0);
	/// <summary>
	/// This is the first challenge ball's position; the second ball sits 28 units to its right.
	/// </summary>
	private Vector3 ChallangeBallInitialPosition = new Vector3(21, 1, 0);
	private GameObject unableToChallange;
	private GameObject ChallangeTask;
	private GameObject unableToChallangeBg;
	private GameObject ChallangeTaskBg;
	private float challangeBallRate;
	/// <summary>
	/// Holds the id of the first unfinished task, or -1 when none was found or all tasks are done;
	/// RefreshTime posts only when it isn't -1.
	/// </summary>
	private int firstUnCompleteTaskId;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_BADGE_PANEL_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_BADGE_PANEL_HIDE);
	}

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_START_CHALLANGE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_TIME);
		taskService = ServiceFactory.SharedFactory.GetTaskService();
		badgeService = ServiceFactory.SharedFactory.GetBadgeService();
		challangeBallService = ServiceFactory.SharedFactory.GetChallangeBallService();
		// Keeps the first child of UIPreLoader so it can be shown just before the game starts.
		preloader = GameObject.Find("UIPreLoader").transform.GetChild(0).gameObject;
	}

	/// <summary>
	/// Must run after the page prefab is instantiated, because it reads the panels by child index.
	/// Resetting the id to -1 drops any value from an earlier opening.
	/// </summary>
	void InitializeData()
	{
		badgeActiveController = transform.GetChild(0).gameObject;
		unableToChallange = badgeActiveController.transform.GetChild(0).gameObject;
		ChallangeTask = badgeActiveController.transform.GetChild(1).gameObject;
		unableToChallangeBg = badgeActiveController.transform.GetChild(2).gameObject;
		ChallangeTaskBg = badgeActiveController.transform.GetChild(3).gameObject;
		firstUnCompleteTaskId = -1;
	}
	
	public void BadgePanelShow () {
		// Destroy only takes effect at the end of the frame, so DetachChildren removes the old
		// page now; InitializeData's GetChild(0) then finds the new container.
		if(transform.childCount > 0)
		{
			for(int i = 0; i < transform.childCount; i++)
			{
				Destroy(transform.GetChild(i).gameObject);
			}
			transform.DetachChildren();
		}
		GameObject badgePageContainer = Instantiate(Resources.Load("PagePrefab/BadgePageContainer")) as GameObject;
		badgePageContainer.transform.parent = this.transform;
		badgePageContainer.transform.localScale = Vector3.one;
		badgePageContainer.transform.localPosition = Vector3.zero;
		InitializeData();
		RefreshBadgeTask();
	}

	public void BadgePanelHide(){
		if(transform.childCount > 0){
			Destroy(transform.GetChild(0).gameObject);
		}
		UIPreloader.isLastChallenge = false;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HOME_ACTIVE_SHOW);
	}

	/// <summary>
	/// Shows exactly one of the two panels and its matching background, chosen by whether the badge
	/// service allows a challenge now.
	/// </summary>
	public void RefreshBadgeTask()
	{
		int badgeLevel = badgeService.GetBadgeLevel();

		if(badgeService.GetCanDoBadgeChallange())
		{
			unableToChallange.SetActive(false);
			ChallangeTask.SetActive(true);
			unableToChallangeBg.SetActive(false);
			ChallangeTaskBg.SetActive(true);
			RefreshAblePage(badgeLevel);
		}
		else
		{
			unableToChallange.SetActive(true);
			ChallangeTask.SetActive(false);
			unableToChallangeBg.SetActive(true);
			ChallangeTaskBg.SetActive(false);
			RefreshUnablePage(badgeLevel);
		}
	}

	/// <summary>
	/// Levels 0 through 9 each map to a sprite name; any other level returns null, including 10
	/// when level 9 asks for level + 1.
	/// </summary>
	public static string GetBadgeSpriteName(int badgeLevel)
	{
		if(badgeLevel == 0)
		{
			return "wood";
		}
		else if (badgeLevel == 1)
		{
			return "qingtong";
		}
		else if (badgeLevel == 2)
		{
			return "baiyin";
		}
		else if (badgeLevel == 3)
		{
			return "huangjin";
		}
		else if (badgeLevel == 4)
		{
			return "bojin";
		}
		else if (badgeLevel == 5)
		{
			return "zuanshi";
		}
		else if (badgeLevel == 6)
		{
			return "wangzhe";
		}
		else if (badgeLevel == 7)
		{
			return "arisi";
		}
		else if (badgeLevel == 8)
		{
			return "aboluo";
		}
		else if (badgeLevel == 9)
		{
			return "yadianna";
		}
		return null;
	}

	/// <summary>
	/// Fills the parts both panels share: the user info under child 1 and the current and next
	/// badge info under child 0.
	/// </summary>
	public void RefreshComomMessage(GameObject controller, int badgeLevel)
	{
		//角色名字
		controller.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = "强尼德普";
		//角色头像
		controller.transform.GetChild(1).GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = "usericon";
		//当前等级倍率
		controller.transform.GetChild(1).GetChild(2).GetChild(0).GetComponent<UILabel>().text = UserInfoService.SharedUserInfoService.GetBaseScoreMultiplier().ToString("f1");
		//当前徽章icon
		if(badgeLevel >= 5)
		{
			// Levels 5 and above all share huizhang_5, while level 3, for example, gives
			// huizhang_3.
			controller.transform.GetChild(1).GetChild(3).GetComponent<UISprite>().spriteName = "huizhang_5";
		}
		else
		{
			controller.transform.GetChild(1).GetChild(3).GetComponent<UISprite>().spriteName = "huizhang_" + badgeLevel;
		}
		//从配置表中获取数据
		string awardDesc = badgeService.GetRewardDescription(badgeLevel);
		string curBadgeName = badgeService.GetBadgeChallangeName(badgeLevel); 
		string nextBadgeName = badgeService.GetNextBadgeName(badgeLevel);
		// Level + 1 names the next badge, so at level 9 this is null.
		string nextBadgeIconName = GetBadgeSpriteName(badgeLevel+1);
		// 当前挑战
		controller.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = curBadgeName;
		// 下一徽章名字
		controller.transform.GetChild(0).GetChild(2).GetChild(0).GetComponent<UILabel>().text = nextBadgeName;
		// 满足下一徽章的奖励奖励
		controller.transform.GetChild(0).GetChild(2).GetChild(1).GetComponent<UILabel>().text = awardDesc;
		// 多赚的倍率
		controller.transform.GetChild(0).GetChild(2).GetChild(2).GetComponent<UILabel>().text = "+" + (badgeService.GetBadgeScoreMultiple(badgeLevel + 1) - badgeService.GetBadgeScoreMultiple(badgeLevel)).ToString("f0");
		// 挑战完之后显示的标题
		controller.transform.GetChild(0).GetChild(3).GetComponent<UILabel>().text = nextBadgeName;
		// 挑战上的徽章
		if(badgeLevel > 4)
		{
			// Shows the next level's icon, capped at huizhang_5: level 2 shows huizhang_3, and
			// levels 4 and above show huizhang_5.
			controller.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().spriteName = "huizhang_5";
		}
		else
		{
			controller.transform.GetChild(0).GetChild(1).GetComponent<UISprite>().spriteName = "huizhang_" + (badgeLevel+1);
		}
	}
	public void RefreshUnablePage(int badgeLevel)
	{
		RefreshComomMessage(unableToChallange, badgeLevel);
		// A required multiple of 1.5, for example, is shown as "x1.5".
		unableToChallange.transform.GetChild(0).GetChild(4).GetChild(0).GetComponent<UILabel>().text = "x" + badgeService.GetBadgeRequiredScoreMultiple(badgeLevel).ToString("f1");
	}

	/// <summary>
	/// Yields one frame before posting, so components instantiated this frame have had Start called
	/// when the notification is sent.
	/// </summary>
	private IEnumerator SetChallangeBall(int firstUnCompleteTaskId, bool isNewBool){
		yield return null;
		Hashtable data = new Hashtable();
		data.Add(FIRST_UNCOMPLETE_TASK_ID_KEY, firstUnCompleteTaskId);
		data.Add(BADGE_TASK_IS_NEW_KEY, isNewBool);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_CHALLANGE_BALL, data);
	}

	/// <summary>
	/// The sequence runs as follows: wait 0.5 s, show the check-mark particle for 1 s, and clear
	/// the service's completion flag. It then shows the row's mark and, 0.2 s later, posts the
	/// upgrade page if every task is done.
	/// </summary>
	private IEnumerator YieldShowCompleteMark(GameObject lastCompleteChallange, bool allChallangeComplete)
	{
		yield return new WaitForSeconds(.5f);
		GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/dagou"));
		// The particle is parented under the row's mark column, child 3.
		texiao.transform.parent = lastCompleteChallange.transform.GetChild(3).transform;
		texiao.transform.localScale = Vector3.one;
		texiao.transform.localPosition = new Vector3(209.0969f, 0.4412346f, 0);
		yield return new WaitForSeconds(1f);
		Destroy(texiao);
		Debug.Log(" 进了这里喵？");
		// RefreshAblePage checks JudgeCompleteBadgeTask to decide whether to take this animated
		// path.
		badgeService.SetCompleteBadgeTask(false);
		lastCompleteChallange.transform.GetChild(3).GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		if(allChallangeComplete)
		{
			Debug.Log(" 进了这里喵？");
			ShowUpdateBadgeLevel();
		}
	}

	private void ShowUpdateBadgeLevel()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_UPDATE_BADGE_PAGE_SHOW);
	}
	
	/// <summary>
	/// InitializeData must have run first, since this uses the cached panels.
	/// </summary>
	public void RefreshAblePage(int badgeLevel)
	{
		RefreshComomMessage(ChallangeTask, badgeLevel);
		IList<Task> taskList = taskService.GetBadgeTasks(badgeLevel);
		GameObject taskGameObjectList = ChallangeTask.transform.GetChild(2).GetChild(0).gameObject;
		// If every task is complete or the list is empty, the id stays -1.
		for(int i =0; i < taskList.Count; i++)
		{
			if(!taskService.GetTaskIsComplete(taskList[i].id))
			{
				firstUnCompleteTaskId = taskList[i].id;
				break;
			}
		}
		badgeActiveController.transform.GetChild(1).GetChild(4).gameObject.SetActive(false);
		int lastActiveBadgeTask = badgeService.GetLastActiveBadgeTaskId();
		bool isNewBool = false;
		bool allChallangeComplete = false;
		// If no task is recorded yet, the current one is recorded. If a different task is
		// recorded, the active-task lists are swapped and the new id is recorded; both of these
		// cases set isNewBool. Otherwise the recorded task may be the last one and complete, which
		// means all challenges are done.
		if(lastActiveBadgeTask == -1)
		{
			isNewBool = true;
			Debug.Log(firstUnCompleteTaskId + "目前任务");
			Debug.Log(lastActiveBadgeTask + "上次的任务");
			badgeService.SetLastActiveBadgeTaskId(firstUnCompleteTaskId);
		}
		else if(lastActiveBadgeTask != firstUnCompleteTaskId && lastActiveBadgeTask != -1 && firstUnCompleteTaskId != -1)
		{
			isNewBool = true;
			IList<int> addTaskIdList = new List<int>();
			IList<int> reduceTaskIdList = new List<int>();
			Debug.LogError(firstUnCompleteTaskId + "目前任务");
			Debug.LogError(lastActiveBadgeTask + "上次的任务");
			addTaskIdList.Add(firstUnCompleteTaskId);
			reduceTaskIdList.Add(lastActiveBadgeTask);
			taskService.AddActiveTask(addTaskIdList);
			taskService.ReduceUnactiveTask(reduceTaskIdList);
			badgeService.SetLastActiveBadgeTaskId(firstUnCompleteTaskId);
		}
		else if(lastActiveBadgeTask == taskList[taskList.Count - 1].id && taskService.GetTaskIsComplete(taskList[taskList.Count - 1].id))
		{
			// Clearing the id means no row below is drawn as the active row, and RefreshTime stops
			// posting.
			allChallangeComplete = true;
			firstUnCompleteTaskId = -1;
		}

		// The old rows are destroyed only at the end of the frame, so they still count as children
		// while the new rows are added.
		if(taskGameObjectList.transform.childCount > 0)
		{
			for(int i = 0; i < taskGameObjectList.transform.childCount; i++)
			{
				Destroy(taskGameObjectList.transform.GetChild(i).gameObject);
			}
		}
		// Example: with the active task third, the active row sits at y = 80 - 2 * 43 = -6 and the
		// fourth row at 80 - 2 * 43 - 88 = -94.
		int activeNumCount = 0;
		int normalNumCount = 0;
		for(int i = 0; i < taskList.Count; i++)
		{
			int taskId = taskList[i].id;
			GameObject taskRow;
			bool taskIsComplete = taskService.GetTaskIsComplete(taskId);
			if(taskId == firstUnCompleteTaskId)
			{
				activeNumCount ++;
				GameObject activeTaskRow = (GameObject)Instantiate(Resources.Load("UI/UIPrefab/ActiveBadgeTaskRow"));
				activeTaskRow.transform.parent = taskGameObjectList.transform;
				activeTaskRow.transform.localPosition = new Vector3(InitialPosition.x ,InitialPosition.y - normalNumCount * 43, InitialPosition.z);
				activeTaskRow.transform.localScale = Vector3.one;
				taskRow = activeTaskRow.transform.GetChild(0).gameObject;
				// Row numbers are 1-based positions in taskList.
				taskRow.transform.GetChild(0).GetComponent<UILabel>().text = (i + 1).ToString();
				GameObject challabgeBodyList = activeTaskRow.transform.GetChild(0).GetChild(3).GetChild(1).gameObject;
				// Clears any ball placeholders from the prefab before exactly two balls are added.
				if(challabgeBodyList.transform.childCount > 0)
				{
					for(int j = 0; j < challabgeBodyList.transform.childCount; j++)
					{
						Destroy(challabgeBodyList.transform.GetChild(j).gameObject);
					}
					challabgeBodyList.transform.DetachChildren();
				}
				for(int j = 0; j < 2; j++)
				{
					GameObject challangeBall = (GameObject)Instantiate(Resources.Load("UI/UIPrefab/ChallangeBall"));
					challangeBall.transform.parent = challabgeBodyList.transform;
					challangeBall.transform.localPosition = new Vector3(ChallangeBallInitialPosition.x + j * 28, ChallangeBallInitialPosition.y, ChallangeBallInitialPosition.z);
					challangeBall.transform.localScale = Vector3.one;
					// Each ball's child 1 is hidden; ActiveBadgeTaskController later sets each
					// child 2's alpha from the service's percentages.
					challangeBall.transform.GetChild(1).gameObject.SetActive(false);
				}
				// Posted a frame later, with the new-flag chosen above.
				StartCoroutine(SetChallangeBall(firstUnCompleteTaskId, isNewBool));
			}
			else
			{
				GameObject normalTaskRow = (GameObject)Instantiate(Resources.Load("UI/UIPrefab/NormalBadgeTaskRow"));
				normalTaskRow.transform.parent = taskGameObjectList.transform;
				normalTaskRow.transform.localPosition = new Vector3(InitialPosition.x, InitialPosition.y - normalNumCount * 43 - activeNumCount * 88, InitialPosition.z);
				normalTaskRow.transform.localScale = Vector3.one;
				normalNumCount ++;
				taskRow = normalTaskRow.transform.GetChild(0).gameObject;
				taskRow.transform.GetChild(0).GetComponent<UILabel>().text = (i + 1).ToString();
                
				// When the service reports a completion, the recorded last task gets its mark
				// hidden and then animated. Other rows simply show the mark if they are complete.
				if(taskId == lastActiveBadgeTask && badgeService.JudgeCompleteBadgeTask())
				{
                    
					taskRow.transform.GetChild(3).GetChild(0).gameObject.SetActive(false);
					StartCoroutine(YieldShowCompleteMark(taskRow, allChallangeComplete));
				}
				else
				{
					taskRow.transform.GetChild(3).GetChild(0).gameObject.SetActive(taskIsComplete);
				}
				
			}
			//任务描述-设置
			taskRow.transform.GetChild(1).GetComponent<UILabel>().text = taskList[i].disc.ToString();
            
			//任务进度条-设置
			int curTaskProgress = taskService.GetTaskProgressCurrentCount(taskList[i].id);
			// Progress shows as current/target, for example 3/5.
			taskRow.transform.GetChild(2).GetComponent<UILabel>().text = curTaskProgress + "/" + taskList[i].targetCount;
			
		}
		// If all tasks are done and the completion check is false, the upgrade page is posted at
		// once; when it is true, YieldShowCompleteMark posts the page instead.
		if(allChallangeComplete && !badgeService.JudgeCompleteBadgeTask())
		{
			ShowUpdateBadgeLevel();
		}
	}
	/// <summary>
	/// Reposts the current ball state with the new-flag set to false.
	/// </summary>
	public void RefreshTime()
	{
		if(firstUnCompleteTaskId != -1)
		{
			Hashtable data = new Hashtable();
			data.Add(FIRST_UNCOMPLETE_TASK_ID_KEY, firstUnCompleteTaskId);
			data.Add(BADGE_TASK_IS_NEW_KEY, false);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_CHALLANGE_BALL, data);
		}
	}
	public void StartChallange()
	{
		int challangeBallCount = UserInfoService.SharedUserInfoService.GetChallangeBallCount();
		Debug.Log(challangeBallCount + "aaa");
		if(challangeBallCount >= 1)
		{
			UserInfoService.SharedUserInfoService.AddChallengeBallCount(-1);
			// Passes the count from before the spend, which picks the effect's position.
			StartCoroutine(ReduceChallengeBallTexiao(challangeBallCount));
		}
		else
		{
			Debug.Log("Don't have challange ball");
			Hashtable data = new Hashtable();
			data.Add(ConmonPop.GENERAL_MESSAGE_KEY, "没有挑战球了~");
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, data);
		}
	}
	IEnumerator ReduceChallengeBallTexiao(int challengeBallCount)	
	{
		// MyButton input stays frozen during the 0.6 s effect and is unfrozen just before the game
		// starts.
		MyButton.isFreeze = true;
		GameObject texiao = (GameObject)Instantiate(Resources.Load("particles/tiaozhanqiuxiaoshi"));
		GameObject texiaoParent = GameObject.Find ("3-ChallangeMessage").gameObject;
		texiao.transform.parent = texiaoParent.transform;
		texiao.transform.localScale = Vector3.one;
		// With 2 balls before spending, the effect sits at x = -114; any other count uses -142.
		if(challengeBallCount == 2){
			texiao.transform.localPosition = new Vector3(-114, 67.0f, -160.0f);
		}
		else
		{
			texiao.transform.localPosition = new Vector3 (-142, 67.0f, -160.0f);
		}
		// This first post is skipped when no task is active, while the one after the wait is
		// always sent.
		if(firstUnCompleteTaskId != -1)
		{
			Hashtable dataChallengeBall = new Hashtable();
			dataChallengeBall.Add(FIRST_UNCOMPLETE_TASK_ID_KEY, firstUnCompleteTaskId);
			dataChallengeBall.Add(BADGE_TASK_IS_NEW_KEY, false);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_CHALLANGE_BALL, dataChallengeBall);
		}
		yield return new WaitForSeconds(.6f);
		Destroy(texiao);
		Hashtable data = new Hashtable();
		data.Add(FIRST_UNCOMPLETE_TASK_ID_KEY, firstUnCompleteTaskId);
		data.Add(BADGE_TASK_IS_NEW_KEY, false);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SHOW_CHALLANGE_BALL, data);
		ServiceFactory.SharedFactory.GetGameModeService().SetLastGameMode(4);
		preloader.SetActive(true);
		MyButton.isFreeze = false;
		GameStarter.SharedGameStarter.StartGame(GameModeService.CHALLANGE_MODE);
	}

	public void UpgradeBadge()
	{
		
	}
}
