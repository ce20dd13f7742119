using UnityEngine;

public class FixDtStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Only PlayerNoumenon starts fixed stepping. FixDtEnd turns it off.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		GameObject other_ = other.gameObject;
		if (other_.name == "PlayerNoumenon") {
			Player.sharedPlayer().startFixedDt();
		}
	}
}
