/*
 * Trigger that checks whether PlayerNoumenon entered while Player reports illegal flying.
 */
using UnityEngine;

public class TopKeeperSaver : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	void Update () 
	{
		
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon" && Player.sharedPlayer().IsIllegalFlying())
		{
			
		}
	}
}
