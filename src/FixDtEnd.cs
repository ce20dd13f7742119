using UnityEngine;

public class FixDtEnd : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only PlayerNoumenon ends fixed stepping. FixDtStart turns it on.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		GameObject other_ = other.gameObject;
		if (other_.name == "PlayerNoumenon") {
			Player.sharedPlayer().endFixedDt();
		}
	}
}
