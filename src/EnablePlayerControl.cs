using UnityEngine;

public class EnablePlayerControl : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		// The player is recognised only by its object name.
		if (other.gameObject.name == "PlayerNoumenon") {
			Player PlayerScript = Player.sharedPlayer ();
			PlayerScript.isControl = true;
		}
	}
}
