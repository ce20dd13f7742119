/// <summary>
/// PRE_OPEN must stay 0: EventPanelButton compares the status with 0 for "not open yet".
/// </summary>
public enum EventStatus
{
	PRE_OPEN = 0,
	CLOSED,
	OPEN,
	NOT_IN_WINDOW,
}
