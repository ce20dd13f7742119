/*
 * Lane trigger: when the player object enters, its lane code is stored on the player. Only while
 * the player is invincible, or enlarged with isApplicableToEnlarge set, is the player moved to
 * that lane and the freeze flag applied. Leaving resets the stored code to -2. PutOnCorrectLane
 * turns a code into turn calls on the player.
 */
using UnityEngine;

public class AutoTurner : MonoBehaviour {
	
	public bool freezeLeftRight = false;
	
	public int givenPos = -1;
	public bool isApplicableToEnlarge = true;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Codes: 0 left, 1 middle, 2 right, 3 random side. A negative code returns the player to the
	/// middle, or from the middle picks a random side. Any other code is logged as an error. For
	/// example, code 2 while in LEFT calls putOnRight rather than autoTurnRight.
	/// </summary>
	public static void PutOnCorrectLane(int givenPos)
	{
		Debug.Log("put on correct lane "+givenPos + " "+Player.sharedPlayer().isFreezeLeftRight());
		// While lanes are frozen, only code 1 (middle) gets through.
		if(Player.sharedPlayer().isFreezeLeftRight()&&givenPos != 1)
		{
			Debug.Log("rrr");
			return;
		}

		if (givenPos >= 0)
		{
			if (givenPos == 0)
			{
				if (Player.sharedPlayer().leftRightStatus == LeftRightStatus.RIGHT)
				{
					Player.sharedPlayer().putOnLeft();
				}
				else
				{
					Player.sharedPlayer().autoTurnLeft();
				}
			}
			else if (givenPos == 1)
			{
				Debug.Log("aa "+Player.sharedPlayer().leftRightStatus);
				if (Player.sharedPlayer().leftRightStatus != LeftRightStatus.MIDDLE)
				{
					Player.sharedPlayer().autoTurnMiddle();
				}
				
			}
			else if (givenPos == 2)
			{
				if (Player.sharedPlayer().leftRightStatus == LeftRightStatus.LEFT)
				{
					Player.sharedPlayer().putOnRight();
				}
				else
				{
					Player.sharedPlayer().autoTurnRight();
				}
			}
			else if (givenPos == 3)
			{
				// The integer form of Random.Range excludes the upper bound, so this yields 0 or
				// 1, an even pick.
				if (Random.Range(0, 2) == 0)
				{
					Player.sharedPlayer().autoTurnLeft();
				}
				else
				{
					Player.sharedPlayer().autoTurnRight();
				}
			}
			else
			{
				Debug.LogError("unknown given pos "+givenPos);
			}
			
		}
		else
		{
			LeftRightStatus f = Player.sharedPlayer().leftRightStatus;
			if (f == LeftRightStatus.LEFT)
			{
				Player.sharedPlayer().autoTurnMiddle();
			}
			else if (f == LeftRightStatus.RIGHT)
			{
				Player.sharedPlayer().autoTurnMiddle();
			}
			else
			{
				if (Random.Range(0, 2) == 0)
				{
					Player.sharedPlayer().autoTurnLeft();
				}
				else
				{
					Player.sharedPlayer().autoTurnRight();
				}
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Player.sharedPlayer().autoTurnerGivenPos = givenPos;
			Debug.Log(""+Player.sharedPlayer().isInvincible() + "fghfg" + Player.sharedPlayer().enlargeInvincible);
			if(Player.sharedPlayer().isInvincible()||(Player.sharedPlayer().enlargeInvincible&&isApplicableToEnlarge))
			{
				PutOnCorrectLane(givenPos);
				Player.sharedPlayer().setFreezeLeftRight(freezeLeftRight);
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Player.sharedPlayer().autoTurnerGivenPos = -2;
		}
	}
}
