/// <summary>
/// PRE_GO: the event game is being started from the detail page.
/// </summary>
public enum EventDetailStep
{
	NORMAL,
	PRE_GO,
}
