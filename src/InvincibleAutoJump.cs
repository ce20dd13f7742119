/*
 * When the player enters this trigger, records the ground level ahead. If the player is
 * invincible, or enlarge-invincible when that is not disabled, and is below that level, the player
 * is lifted with an automatic super jump.
 */
using UnityEngine;

public class InvincibleAutoJump : MonoBehaviour {

    // 是否对无敌加大物件无反应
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
            float groundY = gameObject.GetComponentInParent<LocalYRecorder>().GetLocalY();
			// The ground level is the Y that the parent LocalYRecorder stored at Reset, plus the
			// parent's local Y. It is stored even when no jump follows.
			Player.sharedPlayer().nextGroundLevel = groundY + gameObject.transform.parent.localPosition.y;
            Debug.Log(" inxxxxxxxxxxxxxx ");
            if (!Player.sharedPlayer().isJumpingByAutoPilot)
            {
                if (Player.sharedPlayer().isInvincible() || (!noResponseToEnlarge && Player.sharedPlayer().enlargeInvincible))
                {
                    Debug.Log(" inyyyyyyyyyyyyy ");
                    if (Player.sharedPlayer().transform.localPosition.y < Player.sharedPlayer().nextGroundLevel && !Player.sharedPlayer().IsSlopingUp())
                    {
                        Debug.Log(" inzzzzzzzzzzzzz ");
                        Debug.Log("invincible swim up! " + Player.sharedPlayer().nextGroundLevel + 
                            " current local y " + Player.sharedPlayer().transform.localPosition.y + " " + Player.sharedPlayer().transform.position);
                        
                        // The flag is set before jumping, so other triggers skip their jump while
                        // it stays set.
                        Player.sharedPlayer().isJumpingByAutoPilot = true;
                        // The height clears the gap by one unit. A ground level of 5 with the
                        // player at 2 gives a jump of 4.
                        Player.sharedPlayer().Superjump(Player.sharedPlayer().nextGroundLevel - Player.sharedPlayer().transform.localPosition.y + 1,
                                                        0.37f);
                    }
                }
            }
        }
    }
}
