/*
 * Trigger that, on the player object's entry, flags a camera ground change and sets the player's
 * next ground level to the recorded local Y plus the parent's local Y. Exiting clears both flags.
 */
using UnityEngine;

public class CameraGroundChangeUp : MonoBehaviour {

	public bool noResponseToEnlarge = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Player.sharedPlayer().shouldChangeCameraGround = true;
			Player.sharedPlayer().isInChangeCameraGroundTrigger = true;
			float localY = gameObject.GetComponentInParent<LocalYRecorder>().GetLocalY();
			Debug.Log("camera ground change up: "+ localY + " " + transform.parent.localPosition.y+" this pos "+transform.position);
			Player.sharedPlayer().nextGroundLevel = localY + transform.parent.localPosition.y;
			if (!Player.sharedPlayer().isJumpingByAutoPilot)
			{
				// The player is lifted by a super jump when invincible (or enlarged, unless
				// noResponseToEnlarge is set), below the new level and not sloping up. For
				// example, level 5 at height 2 asks for 5-2+1 = 4 over 0.37. The auto-pilot flag
				// skips this branch while it stays true.
				if (Player.sharedPlayer().isInvincible()||(!noResponseToEnlarge && Player.sharedPlayer().enlargeInvincible))
				{
					if (Player.sharedPlayer().transform.localPosition.y < Player.sharedPlayer().nextGroundLevel&&!Player.sharedPlayer().IsSlopingUp())
					{
						Debug.Log("invincible swim up! "+ Player.sharedPlayer().nextGroundLevel + " current local y "+ Player.sharedPlayer().transform.localPosition.y+" "+Player.sharedPlayer().transform.position);
						Player.sharedPlayer().isJumpingByAutoPilot = true;
						Player.sharedPlayer().Superjump(Player.sharedPlayer().nextGroundLevel - Player.sharedPlayer().transform.localPosition.y+1, 0.37f);
					}
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Player.sharedPlayer().isInChangeCameraGroundTrigger = false;
			Player.sharedPlayer().shouldChangeCameraGround = false;
		}
	}
}
