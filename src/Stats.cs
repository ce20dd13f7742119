/*
 * A user's best results and counts: five ints, which Serializer writes as a fixed 20 bytes.
 */
using System;

public class Stats : Serializable
{
	public int maxDist;
	public int maxScore;
	public int maxLevel;
	public int cardCount;
	public int maxStar;
}
