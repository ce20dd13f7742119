/// <summary>
/// Stored boxed in a Hashtable and read back through an int cast, so it stays int-based.
/// </summary>
public enum EventRankMode
{
	NORMAL,
	RETURN,
}
