/*
 * Disables the shared Player's swimming down while PlayerNoumenon is inside this trigger, and
 * re-enables it on exit.
 */
using UnityEngine;

public class SwimDownForbidder : MonoBehaviour
{

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Player.sharedPlayer().SetCanSwimDown(false);	
		}	
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Player.sharedPlayer().SetCanSwimDown(true);	
		}	
	}
}
