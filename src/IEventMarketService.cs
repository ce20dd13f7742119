/// <summary>
/// Declares no members, so an implementer has nothing to provide.
/// </summary>
public interface IEventMarketService
{
}
