/// <summary>
/// Plain data for a pet, with its skills kept as raw LitJson data.
/// </summary>
public class Pet
{
    public string name;
    public int id;
    public int quality;
    public string model;
    public string desc;
    public string image;
    public LitJson.JsonData skills;
    public int level;//现在的级别
    public bool owned;
}
