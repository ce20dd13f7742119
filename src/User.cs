/*
 * A user's id, name and nested Stats, encoded as an int, a length-prefixed string, then a
 * length-prefixed 20-byte Stats record.
 */
using System;

public class User : Serializable
{
	public int id;

	public string name;

	public Stats stats;
}
