/*
 * Keeps the player's badge rank and badge-challenge flags in PreviewLabs.PlayerPrefs, and maps a
 * rank number to its score thresholds, display names and reward text. Each getter writes a default
 * under its key on first read, so later reads always find a stored value. UpdateBadgeLock opens
 * the challenge once the user's base score multiplier reaches the current rank's required
 * multiple, raising both the can-do and notice flags. UpdateToNextBadge raises the rank, clears
 * the can-do flag and runs that check again at once. GetBadgeChallangeReward unlocks lineup slots
 * for some ranks.
 */
using UnityEngine;

public class BadgeService : IBadgeService
{
	/// <summary>
	/// Public, so other code can read or write the stored rank directly; UpdateToNextBadge writes
	/// through this key rather than through SetBadgeLevel.
	/// </summary>
	public static string BADGE_LEVEL_KEY = "BADGE_LEVEL_KEY";
	/// <summary>
	/// The stored key string differs from the field name, and saved data lives under the string
	/// value, so changing the string would orphan an existing stored id.
	/// </summary>
	private static string LAST_ACTIVE_BADGE_TASK_ID_KEY = "LAST_ACTIVE_BADGE_TASK_KEY";
	private static string BADGE_TASK_COMPLETE_KEY = "BADGE_TASK_COMPLETE_KEY";
	private static string CAN_DO_BADGE_CHALLANGE_KEY = "CAN_DO_BADGE_CHALLANGE_KEY";
	private static string NOTICE_BADGE_CHALLANGE_KEY = "NOTICE_BADGE_CHALLANGE_KEY";

	public int GetBadgeLevel()
	{
		if(!PreviewLabs.PlayerPrefs.HasKey(BADGE_LEVEL_KEY))
		{
			PreviewLabs.PlayerPrefs.SetInt(BADGE_LEVEL_KEY,0,true);
		}
		var badgeLevel = PreviewLabs.PlayerPrefs.GetInt(BADGE_LEVEL_KEY);
		return badgeLevel;
	}
		
	/// <summary>
	/// Stores the argument as the new rank outright; it is not added to the current rank.
	/// </summary>
	public void SetBadgeLevel(int detal)
	{
		PreviewLabs.PlayerPrefs.SetInt(BADGE_LEVEL_KEY, detal,true);
	}

	/// <summary>
	/// Threshold checked in UpdateBadgeLock for the current rank. Ranks outside 0..8 give -1, which
	/// any non-negative multiplier meets.
	/// </summary>
	public float GetBadgeRequiredScoreMultiple(int badgeLevel)
	{
		if(badgeLevel == 0)
			return 3.5f;
		if(badgeLevel == 1)
			return 98.0f;
		if(badgeLevel == 2)
			return 10.0f;
		if(badgeLevel == 3)
			return 12.0f;
		if(badgeLevel == 4)
			return 53.0f;
		if(badgeLevel == 5)
			return 99.0f;
		if(badgeLevel == 6)
			return 99.0f;
		if(badgeLevel == 7)
			return 99.0f;
		if(badgeLevel == 8)
			return 99.0f;
		return -1.0f;
	}
	
	/// <summary>
	/// Covers ranks 0..9, one more than the other tables here; any other rank gives -1.
	/// </summary>
	public float GetBadgeScoreMultiple(int badgeLevel)
	{
		if(badgeLevel == 0)
			return 0.0f;
		if(badgeLevel == 1)
			return 1.0f;
		if(badgeLevel == 2)
			return 2.0f;
		if(badgeLevel == 3)
			return 3.0f;
		if(badgeLevel == 4)
			return 4.0f;
		if(badgeLevel == 5)
			return 5.0f;
		if(badgeLevel == 6)
			return 6.0f;
		if(badgeLevel == 7)
			return 7.0f;
		if(badgeLevel == 8)
			return 10.0f;
		if(badgeLevel == 9)
			return 15.0f;
		return -1.0f;
	}
	
	public string GetBadgeChallangeName(int badgeLevel)
	{
		if(badgeLevel == 0)
			return "青铜挑战";
		if(badgeLevel == 1)
			return "白银挑战";
		if(badgeLevel == 2)
			return "黄金挑战";
		if(badgeLevel == 3)
			return "铂金挑战";
		if(badgeLevel == 4)
			return "钻石挑战";
		if(badgeLevel == 5)
			return "王者挑战";
		if(badgeLevel == 6)
			return "阿瑞斯挑战";
		if(badgeLevel == 7)
			return "阿波罗挑战";
		if(badgeLevel == 8)
			return "雅典娜挑战";
		return string.Empty;
	}

	public string GetNextBadgeName(int badgeLevel)
	{
		if(badgeLevel == 0)
			return "青铜徽章";
		if(badgeLevel == 1)
			return "白银徽章";
		if(badgeLevel == 2)
			return "黄金徽章";
		if(badgeLevel == 3)
			return "铂金徽章";
		if(badgeLevel == 4)
			return "钻石徽章";
		if(badgeLevel == 5)
			return "王者徽章";
		if(badgeLevel == 6)
			return "阿瑞斯徽章";
		if(badgeLevel == 7)
			return "阿波罗徽章";
		if(badgeLevel == 8)
			return "雅典娜徽章";
		return string.Empty;
	}

	/// <summary>
	/// Ranks 7 and 8 return null while ranks outside 0..8 return an empty string, so callers must
	/// handle both.
	/// </summary>
	public string GetRewardDescription(int badgeLevel)
	{
		if(badgeLevel == 0)
			return "2号队伍位置";
		if(badgeLevel == 1)
			return "日赛资格";
		if(badgeLevel == 2 )
			return "宠物功能";
		if(badgeLevel == 3)
			return "周赛资格";
		if(badgeLevel == 4)
			return "3号队伍位置";
		if(badgeLevel == 5)
			return "精灵功能";
		if(badgeLevel == 6)
			return "4号队伍位置";
		if(badgeLevel == 7)
			return null;
		if(badgeLevel == 8)
			return null;
		return string.Empty;
	}

    // 成就任务
	public int GetLastActiveBadgeTaskId()
	{
		// Seeds -1 on first read, so an id that was never set reads back as -1.
		if(!PreviewLabs.PlayerPrefs.HasKey(LAST_ACTIVE_BADGE_TASK_ID_KEY))
		{
			PreviewLabs.PlayerPrefs.SetInt(LAST_ACTIVE_BADGE_TASK_ID_KEY,-1,true);
		}
		var lastActiveTaskId = PreviewLabs.PlayerPrefs.GetInt(LAST_ACTIVE_BADGE_TASK_ID_KEY);
		return lastActiveTaskId;
	}
	
	public void SetLastActiveBadgeTaskId(int id)
	{
		PreviewLabs.PlayerPrefs.SetInt(LAST_ACTIVE_BADGE_TASK_ID_KEY, id,true);
	}

	public bool JudgeCompleteBadgeTask()
	{
		if(!PreviewLabs.PlayerPrefs.HasKey(BADGE_TASK_COMPLETE_KEY))
		{
			PreviewLabs.PlayerPrefs.SetBool(BADGE_TASK_COMPLETE_KEY,false,true);
		}
		var completeBadgeTask = PreviewLabs.PlayerPrefs.GetBool(BADGE_TASK_COMPLETE_KEY);
		return completeBadgeTask;
	}

	public void SetCompleteBadgeTask(bool boolean)
	{
		PreviewLabs.PlayerPrefs.SetBool(BADGE_TASK_COMPLETE_KEY,boolean,true);
	}

	public bool GetCanDoBadgeChallange()
	{
		if(!PreviewLabs.PlayerPrefs.HasKey(CAN_DO_BADGE_CHALLANGE_KEY))
		{
			PreviewLabs.PlayerPrefs.SetBool(CAN_DO_BADGE_CHALLANGE_KEY,false,true);
		}
		var canDoBadgeChallange = PreviewLabs.PlayerPrefs.GetBool(CAN_DO_BADGE_CHALLANGE_KEY);
		return canDoBadgeChallange;

	}

	public void SetCanDoBadgeChallange(bool boolean)
	{
		PreviewLabs.PlayerPrefs.SetBool(CAN_DO_BADGE_CHALLANGE_KEY,boolean,true);
	}

	/// <summary>
	/// UpdateBadgeLock sets this together with the can-do flag, but nothing in this class clears it
	/// except SetNoticeBadgeChallange.
	/// </summary>
	public bool GetNoticeBadgeChallange()
	{
		if(!PreviewLabs.PlayerPrefs.HasKey(NOTICE_BADGE_CHALLANGE_KEY))
		{
			PreviewLabs.PlayerPrefs.SetBool(NOTICE_BADGE_CHALLANGE_KEY,false,true);
		}
		var noticeBadgeChallange = PreviewLabs.PlayerPrefs.GetBool(NOTICE_BADGE_CHALLANGE_KEY);
		return noticeBadgeChallange;
	}

	public void SetNoticeBadgeChallange(bool boolean)
	{
		PreviewLabs.PlayerPrefs.SetBool(NOTICE_BADGE_CHALLANGE_KEY,boolean,true);
	}

	/// <summary>
	/// Returns early while the challenge is already open. Otherwise, for example at rank 0 the
	/// threshold is 3.5, so a base multiplier of 4 opens the challenge and raises the notice flag.
	/// </summary>
	public void UpdateBadgeLock()
	{
		var canDoBadgeChallange = GetCanDoBadgeChallange();
		if(canDoBadgeChallange == false )
		{
			int currentBadgeLevel = GetBadgeLevel();
			if(UserInfoService.SharedUserInfoService.GetBaseScoreMultiplier() >= GetBadgeRequiredScoreMultiple(currentBadgeLevel))
			{
				SetCanDoBadgeChallange(true);
				SetNoticeBadgeChallange(true);

			}
		}
	}

	/// <summary>
	/// The can-do flag must be cleared before UpdateBadgeLock, or that call would return early and
	/// the new rank's threshold would never be checked. Only new ranks 2 through 5 are reported to
	/// the task service; going from rank 1 to 2 reports 2.
	/// </summary>
	public void UpdateToNextBadge()
	{
		int badgeLevel = GetBadgeLevel();
		PreviewLabs.PlayerPrefs.SetInt(BADGE_LEVEL_KEY,badgeLevel+1,true);
		SetCanDoBadgeChallange(false);
		UpdateBadgeLock();
		if(badgeLevel+1 >= 2 && badgeLevel+1 <= 5)
		{
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(TaskService.TARGET_TYPE_GET_BADGE, badgeLevel+1);
		}
	}

	public void GetBadgeChallangeReward()
	{
		// Reads the current rank, so calling this before or after UpdateToNextBadge changes which
		// slot gets unlocked.
		int badgeLevel = GetBadgeLevel();
		// Only ranks 0, 4 and 6 grant something here, unlocking lineup slots 1, 2 and 3. The empty
		// branches keep the other valid ranks from reaching the out-of-range log.
		if(badgeLevel == 0)
			ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToUnLock(1);
		else if(badgeLevel == 1){}
		else if(badgeLevel == 2){}
		else if(badgeLevel == 3){}
		else if(badgeLevel == 4)
			ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToUnLock(2);
		else if(badgeLevel == 5){}
		else if(badgeLevel == 6)
			ServiceFactory.SharedFactory.GetLineUpService().SetSlotStatusToUnLock(3);
		else if(badgeLevel == 7){}
		else if(badgeLevel == 8){}
		else
		{
			Debug.Log("Level out of range");
		}
	}
}
