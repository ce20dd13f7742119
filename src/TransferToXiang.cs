/*
 * Entering as PlayerNoumenon calls Player.TransferToXiang, skipped while rebirthSwitchingToXiang
 * is already set.
 */
using UnityEngine;

public class TransferToXiang : MonoBehaviour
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
			if (!player.rebirthSwitchingToXiang)
			{
				player.TransferToXiang();
			}
		}
	}
}
