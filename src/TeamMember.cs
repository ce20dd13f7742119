/*
 * A team member's character id and top star, which Serializer encodes as eight bytes.
 */
using System;

public class TeamMember : Serializable
{
	public int characterId;

	public int topStar;
}
