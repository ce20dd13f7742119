using UnityEngine;

public class GameIntroStopTrigger : MonoBehaviour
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
		if (other.gameObject.name == "PlayerNoumenon") {
			// Pauses only when an intro is active. A type of -1 means none is active.
			if (Player.sharedPlayer().getIntroType () != -1) {
				Player.sharedPlayer().introPause = true;
			}
		}
	}
}
