/// <summary>
/// Values of EventInfo.eventType: 0 is the daily event, 1 the silver event; 2, the campaign, has no
/// member here.
/// </summary>
public enum EventType
{
	BRONZE_EVENT = 0,
	SILVER_EVENT = 1,
}
