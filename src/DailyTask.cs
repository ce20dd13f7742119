/// <summary>
/// Holds a single public description string, Desc, and nothing else.
/// </summary>
public class DailyTask
{
	public string Desc;
}
