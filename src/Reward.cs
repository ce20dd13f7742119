/// <summary>
/// Plain pair of a reward type name and its count.
/// </summary>
public class Reward
{
    public string rewardType;
    public int rewardCount;
}
