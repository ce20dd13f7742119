/*
 * Returns the current level's road segments one per call and steps an index through that level's
 * road list. When the list runs out, it moves on to the next level. A "road-split" entry becomes a
 * left and a right result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadSelector : MonoBehaviour {
	
	/// <summary>
	/// Starts at 1, so the first call reads entry 1 unless OnSwitchToXiang resets it.
	/// </summary>
	private int roadIdx = 1;
	
	# region implementat MonoBehavior
	
	private void Awake() {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_PATTERN_WILL_CHANGE);
	}
	
	#endregion
	
	# region implementation NotificationCenter
	
	public void OnSwitchToXiang() {
		roadIdx = 0;
	}
	
	# endregion
	
	public virtual IList<RoadSelectResult> GetNextRoads() {
		string curLevel = Player.sharedPlayer().levelManager.GetCurrentLevel();
		string roadName = Player.sharedPlayer().levelManager.levelToRoads[curLevel][roadIdx];
		
		IList<RoadSelectResult> res = new List<RoadSelectResult>();
		if (roadName.Equals("road-split")) {
			// Left branch gets offset -1, right branch +1.
			RoadSelectResult firstRoad = new RoadSelectResult(roadName, -1, 0);
			RoadSelectResult secondRoad = new RoadSelectResult("road-split-right", 1, 0);
			res.Add(firstRoad);
			res.Add(secondRoad);
		} else {
			RoadSelectResult curRoad = new RoadSelectResult(roadName, 0, 0);
			res.Add(curRoad);
		}
		
		roadIdx++;
		// After the last entry the index wraps to 0, so the next level is read from its start.
		if (roadIdx == Player.sharedPlayer().levelManager.levelToRoads[curLevel].Count) {
			roadIdx = 0;
			Player.sharedPlayer().levelManager.GotoNextLevel();
		}
		return res;
	}
}
