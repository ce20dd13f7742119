/// <summary>
/// Plain data for a tail item, with ownership, current level, level cap and raw LitJson skills.
/// </summary>
public class Tail
{
    public int id;
    public string name;
    public bool isBought;//是否已经购买该尾巴
    public int level;//技能级别
    public int topLevel;//级别上限
    public string desc;
    public string image;
    public string model;
    public LitJson.JsonData skills;
}
