/*
 * While the player exists and is flying, sets the icon modifier's alpha to the current flight
 * energy each frame.
 */
using UnityEngine;

public class FlyEnergyUI : MonoBehaviour
{

	IconCutOffBlendModifier  modifier;
	FlightStatus flightStatus;
	// Use this for initialization
	void Start ()
	{
		modifier = GetComponent<IconCutOffBlendModifier> ();
	}
	
	// Update is called once per frame
	void Update ()
	{

		if (Player.sharedPlayer () != null) {
			if (Player.sharedPlayer ().isFlight) {

				// FlightStatus is looked up once, on the first flight, and kept after that.
				if (flightStatus == null) {
					flightStatus = Player.sharedPlayer ().GetComponent<FlightStatus> ();
				}

				modifier.alpha = flightStatus.GetFlightEnergy () ;
			}
		}
	}
}
