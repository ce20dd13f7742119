using UnityEngine;

public class RoadStart : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Checks whether the entering object carries a RoadFollower component.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		GameObject other_ = other.gameObject;
		RoadFollower follower  = other_.GetComponent<RoadFollower>();
		if (follower) {	
		}
	}
}
