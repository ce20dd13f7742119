/*
 * Holds one parsed tool row; only limitCount is numeric.
 */
using UnityEngine;

public class MarketToolData 
{
	public string name;
	public string icon;
	public string price;
	public string desc;
	public string id;
	public string costType;
	public int limitCount;
}
