/*
 * Draws a row of immediate-mode debug buttons that call game services directly. They show the
 * reward panel with the first event's first final rank prize, add one free diamond card, wipe
 * saved preferences and quit with the guide index at -1 or 0, or claim the badge challenge reward
 * and move to the next badge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 临时调试代码
/// </summary>
public class UiGuiButton : MonoBehaviour
{
	/// <summary>
	/// Y轴高度坐标
	/// </summary>
	const float buttonY = 0f;

	private string info = string.Empty;
	public IBadgeService badgeService;
	void Start()
	{
		badgeService = ServiceFactory.SharedFactory.GetBadgeService();
    }

	void Update()
	{
    }

	void OnGUI()
	{
		// Each button is 80 by 30, starting at x=20 and stepping 80, so the five span x=20 to 420
		// along the top edge.
		if (GUI.Button(new Rect(20, buttonY, 80, 30), "一键加金币"))
		{
			var eventsInfos = ServiceFactory.SharedFactory.GetEventLocalService().GetAllEvents();
			var info = new Hashtable();
			info.Add(EventLocalService.IS_RANK_PRIZE_KEY, true);
			// Needs at least one event with at least one final rank prize, or indexing [0] throws.
			info.Add(EventLocalService.PRE_GIVE_RANK_PRIZE_KEY, eventsInfos[0].eventFinalRankPrize[0]);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GET_REWARD_PANEL_SHOW, info);
		}

		if (GUI.Button(new Rect(100, buttonY, 80, 30), "一键加钻石"))
		{
			ServiceFactory.SharedFactory.GetUserInfoService().AddFreeDiamondCardCount(1, true);
		}

		if (GUI.Button(new Rect(180, buttonY, 80, 30), "清空数据"))
		{
			PreviewLabs.PlayerPrefs.DeleteAll();
			ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(-1);
			// The flag is written after DeleteAll so that it survives the wipe.
			PreviewLabs.PlayerPrefs.SetBool("FIRST_DELETE_ALL_KEY", true, true);
			// Application.Quit has no effect in the editor.
			Application.Quit();
		}
		if (GUI.Button(new Rect(260, buttonY, 80, 30), "设成新手"))
		{
			PreviewLabs.PlayerPrefs.DeleteAll();
			ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(0);
			Application.Quit();
		}
		if (GUI.Button(new Rect(340, buttonY, 80, 30), "解锁徽章"))
		{
			badgeService.GetBadgeChallangeReward();
			badgeService.UpdateToNextBadge();
		}
	}

	/// <summary>
	/// Waits one second, then loads the scene asynchronously and yields until loading finishes.
	/// </summary>
	IEnumerator GotoLoadScene()
	{
		yield return new WaitForSeconds(1);
		AsyncOperation async = Application.LoadLevelAsync("UI_0320_Final");
		yield return async;
	}
}
