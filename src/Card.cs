/// <summary>
/// Holds one card's ids, level, stars and exp; id and topStar start at -1.
/// </summary>
public class Card
{
	public int id = -1 ;
	public int characterId;
	public int level;
	public int star;
	public int topStar = -1;
	public int exp;
}
