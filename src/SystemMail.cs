/// <summary>
/// Plain data for a system mail: its text, a notification flag and an attached gift.
/// </summary>
public class SystemMail 
{
    public int id;
    public string name;
    public string description;
    public bool isNotification;
    public string text;
    public string giftType;
    public int giftCount;
}
