/// <summary>
/// One query: the NearByRank for a user id within an event id.
/// </summary>
public interface IEventService
{
	NearByRank GetRank(int userId, int eventId);
}
