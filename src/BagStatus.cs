/// <summary>
/// What the player page's card bag is being used for.
/// </summary>
public enum BagStatus
{
	NORMAL,
	UPGRADE,
	EVOLUTION,
}
