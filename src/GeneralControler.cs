/*
 * Holds static UI and game state, drives a timed blink notification and takes developer cheat
 * input. Awake resets the statics and creates fresh lists, so any use of these statics must come
 * after it. Start registers two notification observers, then after four seconds posts
 * UI_ON_EXPRESSION_BLINK every ten seconds. Cheat digits arrive through CheatsAdd_0 and
 * CheatsAdd_1. Once the list holds exactly seven entries, Cheats compares it against five
 * seven-digit patterns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class GeneralControler : MonoBehaviour {
	public static bool isGuideOpen = false;
	public static int upgradeStep = 0;
	
	//点击传入状态
	public static BagStatus bagStatus;
	
	public static IList<Card> selectCards;
	public static bool isInitResult;
	//设置点击道具时，显示道具选择界面
	public static int fastBagFishID = 0;

	/// <summary>
	/// This class never clears the list, so after an eighth digit arrives no pattern can match
	/// until Awake replaces the list.
	/// </summary>
	public static IList<int> cheatsList;
	//选中卡片的ID为-1，则未选中
	public static int lastSelectCardID = -1;
	//上次设置的宠物ID
	public static int lastSelectPetID = -1;
	
	
	void  Awake() {
		isGuideOpen = false;
		isInitResult = true;
		//拾取当前状态为NORMAL
		bagStatus = BagStatus.NORMAL;
		//store选中的id定义为-1，没有选中
		lastSelectCardID = -1;
		lastSelectPetID = -1;
		
		selectCards =new List<Card>();
		cheatsList = new List<int>();
	}
	
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_TIME);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHOW_CHALLANGE_BALL);
		StartCoroutine(FirstRun());
	}

	/// <summary>
	/// Both handlers are empty, so the two observed notifications do nothing through this class.
	/// </summary>
	public void RefreshTime() {}

	public void ShowChallangeBall() {}

	IEnumerator FirstRun() {
		yield return new WaitForSeconds (4);
		StartCoroutine(ShowBlink());
	}
	
	/// <summary>
	/// Each run posts once, waits ten seconds and starts a fresh copy of itself. Blinking repeats
	/// until the object's coroutines stop, as when it is deactivated or destroyed.
	/// </summary>
	IEnumerator ShowBlink() {

		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_ON_EXPRESSION_BLINK);
		
		yield return new WaitForSeconds(10);
		StartCoroutine(ShowBlink());
	}




	public static void CheatsAdd_0() {
		cheatsList.Add(0);
		Debug.Log("<color=teal>0:</color> ");
		Cheats();
	}

	public static void CheatsAdd_1() {
		cheatsList.Add(1);
		Debug.Log("<color=teal>1:</color> ");
		Cheats();
	}

	public static void Cheats() {
		// The first four patterns start with 0,1,0,1,0 and the fifth with 0,1,0,1,1; the last two
		// digits pick the action. For example, 0,1,0,1,0,0,1 deletes saved prefs, sets the guide
		// index to 0 and quits.
		if (cheatsList != null && cheatsList.Count == 7) {
			if (cheatsList[0] == 0 && cheatsList[1] == 1 && cheatsList[2] == 0 && cheatsList[3] == 1 && cheatsList[4] == 0 && cheatsList[5] == 0 && cheatsList[6] == 0) {
				// 清空数据
				PreviewLabs.PlayerPrefs.DeleteAll();
				ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
				PreviewLabs.PlayerPrefs.SetBool("FIRST_DELETE_ALL_KEY", true, true);
				// Unity ignores Quit in the editor, so there the run continues and the log below
				// prints.
				Application.Quit();


				Debug.Log("<color=teal>清空数据</color> ");
			}
			else if (cheatsList[0] == 0 && cheatsList[1] == 1 && cheatsList[2] == 0 && cheatsList[3] == 1 && cheatsList[4] == 0 && cheatsList[5] == 0 && cheatsList[6] == 1) {
				// 设为新手
				PreviewLabs.PlayerPrefs.DeleteAll();
				ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(0);
				PreviewLabs.PlayerPrefs.SetBool("FIRST_DELETE_ALL_KEY", true, true);
				Application.Quit();
				Debug.Log("<color=teal>设为新手</color> ");
			}
			else if (cheatsList[0] == 0 && cheatsList[1] == 1 && cheatsList[2] == 0 && cheatsList[3] == 1 && cheatsList[4] == 0 && cheatsList[5] == 1 && cheatsList[6] == 0) {
				// Increase Badge Level
				ServiceFactory.SharedFactory.GetBadgeService().GetBadgeChallangeReward();
				ServiceFactory.SharedFactory.GetBadgeService().UpdateToNextBadge();
				Debug.Log("<color=teal>升级徽章</color> ");
			}
			else if (cheatsList[0] == 0 && cheatsList[1] == 1 && cheatsList[2] == 0 && cheatsList[3] == 1 && cheatsList[4] == 0 && cheatsList[5] == 1 && cheatsList[6] == 1) {
				// Achieve Main Task
				Task task = ServiceFactory.SharedFactory.GetTaskService().GetMainTasks();
				ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(task.id, task.targetCount);
				ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(task.id, true);
				Debug.Log("<color=teal>解锁当前主线任务</color> ");
			}
			else if (cheatsList[0] == 0 && cheatsList[1] == 1 && cheatsList[2] == 0 && cheatsList[3] == 1 && cheatsList[4] == 1 && cheatsList[5] == 0 && cheatsList[6] == 0 && ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE) {
				// Achieve Challenge Task
				int badgeLevel = ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel();
				// This pattern acts only in challenge mode. It completes the first unfinished task
				// for the current badge level, then breaks, so each full entry completes at most
				// one task.
				IList<Task> badgeTasks = ServiceFactory.SharedFactory.GetTaskService().GetBadgeTasks(badgeLevel);
				for (int i = 0; i < badgeTasks.Count; i ++) {
					if (!ServiceFactory.SharedFactory.GetTaskService().GetTaskIsComplete(badgeTasks[i].id)) {
						Task task = badgeTasks[i];
						ServiceFactory.SharedFactory.GetTaskService().SetTaskProgressCurrentCount(task.id, task.targetCount);
						ServiceFactory.SharedFactory.GetTaskService().SetTaskIsComplete(task.id, true);
						
						//进入challege完成挑战积分进度条中不应该显示三个填充框
						HOTween.To(Player.sharedPlayer(), 1f, new TweenParms().Prop("clockScale", 0));
						NotificationCenter.DefaultCenter.PostNotification(Player.sharedPlayer(), NotificationConstant.INGAME_CHALLENGE_PAGE_SHOW);

						ServiceFactory.SharedFactory.GetBadgeService().SetCompleteBadgeTask(true);
						ServiceFactory.SharedFactory.GetSkillService().FireSkillWithTaskID(task.id);
						// A guide at index 10 or 11 is set back to index 10, step 9.
						if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 10 || ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 11){
							ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(10);
							ServiceFactory.SharedFactory.GetGuideService().SetGuideStep(9);
						}
						Debug.Log("<color=teal>一键完成挑战任务</color> ");
						break;
					}
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
