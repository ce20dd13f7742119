using UnityEngine;

public class SmallSceneSwitcher : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Tests only for the object named PlayerNoumenon and ignores other colliders.
	/// </summary>
	void OnTriggerEnter (Collider other) {
		string name = other.gameObject.name;
		if (name == "PlayerNoumenon") {
		}
	}
}
