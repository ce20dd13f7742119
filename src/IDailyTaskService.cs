/// <summary>
/// An empty contract that declares no members for implementers to provide.
/// </summary>
public interface IDailyTaskService
{
}
