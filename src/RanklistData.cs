/*
 * Holds one ranking entry, with its name, icon key and score all kept as strings.
 */
using UnityEngine;

public class RanklistData
{
	public string name;
	public string icon;
	public string score;
	public RanklistData( string _name, string _icon, string _score)
	{
		name = _name;
		icon = _icon;
		score = _score;
	}
}
