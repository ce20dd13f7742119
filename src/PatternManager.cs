using UnityEngine;
using System.Collections;

/// <summary>
/// Pattern manager.
/// </summary>
public class PatternManager : MonoBehaviour {

	private  string nextLevel;
	private  bool patternChanged;
	// Use this for initialization
	void Awake () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Wraps the next road in a Hashtable under NEXT_ROAD_KEY so listeners of
	/// INGAME_ON_SWITCH_TO_NEXT_ROAD can read it.
	/// </summary>
	public void OnNextRoadReady(Path nextRoad){
		Hashtable info = new Hashtable ();
		info [ObstacleManager.NEXT_ROAD_KEY] = nextRoad;
		NotificationCenter.DefaultCenter.PostNotification (new Notification (this,NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD,info));
	}
}
