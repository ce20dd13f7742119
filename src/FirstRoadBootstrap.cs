using UnityEngine;
using System.Collections;

public class FirstRoadBootstrap : MonoBehaviour
{
	bool started;
	bool initPlayer;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Runs once, on the first frame, not in Start.
		if (!started) {
			started = true;
			//!!! don't sure what the question is, but put the initPlayer code in 
			//first update, will avoid the bug
			initPlayer = true;

			Hashtable table = new Hashtable ();
			// The first child of this object must hold a Path; it is announced as the next road.
			table [ObstacleManager.NEXT_ROAD_KEY] = gameObject.transform.GetChild (0).GetComponent<Path> ();
			NotificationCenter.DefaultCenter.PostNotification (new Notification (this, NotificationConstant.INGAME_ON_SWITCH_TO_NEXT_ROAD, table));
		}
		
		// Setting the flag in the same branch means the reset also happens on the first frame,
		// right after the road notification.
		if (initPlayer) {
			initPlayer = false;
			Debug.Log ("put momo to zero, before zPos init");
			// The player's parent is moved rather than the player so the rig follows along.
			Player.sharedPlayer ().transform.parent.transform.position = Vector3.zero;
		}
	}
}
