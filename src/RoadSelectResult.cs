/*
 * Holds a road name and two integer position values chosen by a road selector.
 */
using UnityEngine;

public class RoadSelectResult {
	public string roadName;
	public int roadPosX, roadPosY;
	
	public RoadSelectResult (string _roadName, int _roadPosX, int _roadPosY) {
		roadName = _roadName;
		roadPosX = _roadPosX;
		roadPosY = _roadPosY;
	}
}
