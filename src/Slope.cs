/*
 * Starts an upward slope for the player on trigger entry. It uses the parent's SlopeResetter flag
 * so that one pass starts the slope once. The target height is the recorded local Y plus
 * heightOffset.
 */
using UnityEngine;

public class Slope : MonoBehaviour
{

    public float heightOffset = 5.3f;

    public float slopeUpRatio = 1;

    public bool shouldFallUponLeftRightTurn = true;

    private SlopeResetter resetter;

    void Awake()
    {
        resetter = transform.parent.gameObject.GetComponent<SlopeResetter>();
    }

    void OnTriggerEnter(Collider other)
    {
        // A second entry before Reset is logged and the flag is cleared, so the block below still
        // runs again.
        if (other.gameObject.name == "PlayerNoumenon" && resetter.hasEntered)
        {
            Debug.LogWarning("slope error, probably because slope box is too thin");
            resetter.hasEntered = false;
        }

        if (other.gameObject.name == "PlayerNoumenon" && !resetter.hasEntered)
        {
            resetter.hasEntered = true;
            float realY = GetComponentInParent<LocalYRecorder>().GetLocalY();

            Debug.Log("slope ACTUAL enter " + (realY + heightOffset) + " " + Player.sharedPlayer().transform.position);
            Player.sharedPlayer().slopingVelocityYRatio = slopeUpRatio;
            // For example, a realY of 2 gives a target of 7.3.
            Player.sharedPlayer().slopeUp(realY + heightOffset, shouldFallUponLeftRightTurn);
        }
    }
}
