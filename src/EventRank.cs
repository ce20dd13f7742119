/*
 * One leaderboard entry, built only from int, float, nested and IList field types that Serializer
 * can encode.
 */
using System;
using System.Collections.Generic;
public class EventRank : Serializable
{
	public int eventId;
	public int eventScore;
	public User user;
	public float scoreMultiple;
	public IList<TeamMember> team;	
}
