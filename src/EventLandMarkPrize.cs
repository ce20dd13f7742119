/*
 * Serializable record pairing an event id and a markCount with a prize list.
 */
using System;
using System.Collections.Generic;

public class EventLandMarkPrize : Serializable
{
	
	public int eventId;
	public int markCount;
	public IList<EventPrize> markPrize;
}
