/*
 * Prize entry of a type string and a count, settable through the two-argument constructor.
 */
using System;

public class EventPrize : Serializable
{
	public string type;
	public int count;

    public EventPrize()
    {
    }
    public EventPrize(string aType, int aCount)
    {
        type = aType;
        count = aCount;
    }
}
