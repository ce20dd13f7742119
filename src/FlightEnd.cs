using UnityEngine;

public class FlightEnd : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	  void OnTriggerEnter (Collider other)
	  {
			GameObject otherGameObject = other.gameObject;

			// This fires on every entry by the player, because the trigger stays active
			// afterwards.
			if (otherGameObject.name == "PlayerNoumenon") {
					Debug.Log ("flight end!!!");
					Player.sharedPlayer ().flightStatus.EndFlight ();

					NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_CLOUD_EFFECT_SHOW);

			}
	  }
}
