/*
 * Starts a downward slope on trigger entry. It is guarded by the parent's SlopeResetter flag the
 * same way as the upward slope. The target is the recorded local Y plus 1.
 */
using UnityEngine;

public class SlopeDown : MonoBehaviour
{
    public float slopeUpRatio = 1;

    public bool shouldFallUponLeftRightTurn = true;

    private SlopeResetter resetter;

    void Awake()
    {
        resetter = transform.parent.gameObject.GetComponent<SlopeResetter>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon" && resetter.hasEntered)
        {
            Debug.LogWarning("slope error, probably because slope box is too thin");
            resetter.hasEntered = false;
        }

        if (other.gameObject.name == "PlayerNoumenon" && !resetter.hasEntered)
        {
            resetter.hasEntered = true;

            float realY = GetComponentInParent<LocalYRecorder>().GetLocalY();
            Debug.Log("slope down ACTUAL enter " + realY);
            // Vertical speed and gravity are zeroed before slopeDown. The ratio is negated, so a
            // slopeUpRatio of 1 gives -1, and a realY of 4 targets 5.
            Player.sharedPlayer().gravity = 0;
            Player.sharedPlayer().velocityY = 0;
            Player.sharedPlayer().slopingVelocityYRatio = -slopeUpRatio;
            Player.sharedPlayer().slopeDown(realY + 1, shouldFallUponLeftRightTurn);
        }
    }
}
