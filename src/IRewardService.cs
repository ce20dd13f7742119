/// <summary>
/// A single call that collects a reward given its type string and count.
/// </summary>
public interface IRewardService
{
	int CollectReward(string rewardType, int rewardCount);
}
