/// <summary>
/// Badge levels as BadgeService counts them: 0 none, 1 bronze, 2 silver, 3 gold, 4 platinum.
/// </summary>
public enum BadgeLevelType
{
	SILVER = 2,
	PLATINUM = 4,
}
