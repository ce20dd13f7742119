/*
 * The user's own rank entry with the neighbouring higher and lower entries, shaped for
 * Serializer's list branch.
 */
using System;
using System.Collections.Generic;
public class NearByRank : Serializable
{
	public IList<EventRank> higherRanks;
	public IList<EventRank> lowerRanks;
	public EventRank userSelf;
}
