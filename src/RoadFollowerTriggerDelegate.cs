using UnityEngine;


public class RoadFollowerTriggerDelegate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only colliders named exactly "RoadTrigger" are forwarded, and only when a player with a
		// road follower exists.
		if (other.gameObject.name == "RoadTrigger") {
			if (Player.sharedPlayer () != null) {
				if (Player.sharedPlayer ().roadFollower != null) {
					Player.sharedPlayer ().roadFollower.OnTriggerEnter (other);
				}
			}
		}
	}
}
