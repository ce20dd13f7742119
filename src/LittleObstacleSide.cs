/*
 * Bounces the player back when the player's body touches the side of a small obstacle during a
 * lane change, unless the player is auto-turning or shouldNotBounce is set. On a bounce it shows a
 * side-hit particle, reverses the move and plays the crash sound.
 */
using UnityEngine;

public class LittleObstacleSide : MonoBehaviour {
   
    private Player playerScript;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
    void OnTriggerEnter(Collider other){
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            Debug.Log("enter side "+playerScript.leftRightDuration+" "+playerScript.transform.position+" "+playerScript.leftRightStatus);
            // A leftRightDuration of -1 means no lane change is in progress, so a player already
            // standing in the lane beside the obstacle is not bounced.
            if (playerScript.leftRightDuration != -1 && !playerScript.IsAutoTurning() && !playerScript.shouldNotBounce)
            {
                Debug.Log("bounce back" + playerScript.transform.position);
                // Leftward changes (middle to left, right to middle) hit on the player's left, so
                // the particle sits at x -0.2.
                if ((playerScript.lastLeftRightStatus == LeftRightStatus.MIDDLE && playerScript.leftRightStatus == LeftRightStatus.LEFT) ||
                    (playerScript.lastLeftRightStatus == LeftRightStatus.RIGHT && playerScript.leftRightStatus == LeftRightStatus.MIDDLE))
                {
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().CreateTouchSideObsticeleParicle();
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().touchSideObsticeleParicle.transform.localPosition = new Vector3(-0.2f, 0.25f, 0);
                }
                // Rightward changes place the particle at x 0.2 and mirror it with an x scale of
                // -1.
                if ((playerScript.lastLeftRightStatus == LeftRightStatus.MIDDLE && playerScript.leftRightStatus == LeftRightStatus.RIGHT) ||
                    (playerScript.lastLeftRightStatus == LeftRightStatus.LEFT && playerScript.leftRightStatus == LeftRightStatus.MIDDLE))
                {
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().CreateTouchSideObsticeleParicle();
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().touchSideObsticeleParicle.transform.localPosition = new Vector3(0.2f, 0.25f, 0);
                    Player.sharedPlayer().transform.GetComponent<ToolParticleActiveManager>().touchSideObsticeleParicle.transform.localScale = new Vector3(-1, 1, 1);
                }
                playerScript.moveBackLeftRight();
                Player.sharedPlayer().playerCrashAudio.Play();
            }
        }
    }
}
