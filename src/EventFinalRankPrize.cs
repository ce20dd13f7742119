/*
 * Serializable record pairing an event id and a rankStart to rankEnd span with a prize list.
 */
using System.Collections.Generic;

public class EventFinalRankPrize : Serializable
{
	public int eventId;
	public int rankStart;
	public int rankEnd;
	public IList<EventPrize> rankPrize;
}
