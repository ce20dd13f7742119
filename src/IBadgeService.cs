/// <summary>
/// Badge contract covering the level, per-level names, texts and multipliers, and the challenge's
/// completion, reward and notice. In challenge mode, Player.ActualDie shows the defeat page when
/// JudgeCompleteBadgeTask returns false.
/// </summary>
public interface IBadgeService
{
	int GetBadgeLevel();
	bool GetCanDoBadgeChallange();
	string GetRewardDescription(int badgeLevel);
	string GetBadgeChallangeName(int badgeLevel);
	string GetNextBadgeName(int badgeLevel);
	float GetBadgeScoreMultiple(int badgeLevel);
	float GetBadgeRequiredScoreMultiple(int badgeLevel);
	void SetCompleteBadgeTask(bool boolean);
	int GetLastActiveBadgeTaskId();
	void SetLastActiveBadgeTaskId(int id);
	bool JudgeCompleteBadgeTask();
	void GetBadgeChallangeReward();
	void UpdateToNextBadge();
	void UpdateBadgeLock();
	bool GetNoticeBadgeChallange();
	void SetNoticeBadgeChallange(bool boolean);
}
