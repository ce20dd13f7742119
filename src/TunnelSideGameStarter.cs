/*
 * Starts the tunnel side game through the player's TunnelSideGameManager when PlayerNoumenon
 * enters.
 */
using UnityEngine;

public class TunnelSideGameStarter : MonoBehaviour
{
	void Start ()
	{
		
	}
	
	void Update () 
	{
		
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Player player = Player.sharedPlayer();
			player.GetComponent<TunnelSideGameManager>().StartTunnelSideGame();
		}
	}
}
