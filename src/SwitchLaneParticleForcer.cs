/*
 * Pushes global physics gravity sideways after a lane switch. A switch sets a horizontal strength
 * of plus or minus 4, which then fades linearly back to 0. Each frame, Physics.gravity points
 * along the player's parent right axis, scaled by that strength. Start registers for the two
 * switch notifications, and the tail fields hold the fade in progress.
 */
using UnityEngine;

public class SwitchLaneParticleForcer : MonoBehaviour {

    public float gravityX;

    private float maxForceLeftRight = 4;
    private float maxAngleUpwards  = 8;

    private Holoville.HOTween.Tweener tweenLeft;
    private Holoville.HOTween.Tweener tweenRight;

    private float timeFactor = 0.3f;

    public float tailStart;
    public float tailEnd;
    public float tailDuration;
    public float TailTotaltime;

    /// <summary>
    /// Begins a linear fade from the current gravityX to _tailEnd; a tailDuration of -1 means no
    /// fade is running.
    /// </summary>
    public void startTweenTailGravityX(float _TailTotaltime, float _tailEnd) {
        tailStart = gravityX;
        tailEnd = _tailEnd;
        tailDuration = 0;
        TailTotaltime = _TailTotaltime;
    }

    void Start() {

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
    }

    void Update() {
        // Gravity is written before this frame's interpolation, so it always uses the previous
        // frame's gravityX.
        Physics.gravity = Player.sharedPlayer().transform.parent.right.normalized * gravityX;

        if (tailDuration >= 0) {
            tailDuration += Player.dt;
            float tweenPercentage = tailDuration / TailTotaltime;

            gravityX = tailStart + (tailEnd - tailStart) * tweenPercentage;

            if (tweenPercentage >= 1) {
                gravityX = tailEnd;
                tailDuration = -1;
            }
        }
    }

    private void onSwitchLeft() {

        gravityX = maxForceLeftRight;
        // With a leftRightSpeed of 0.15 the fade lasts 0.15 / 0.3 = 0.5 s, so gravityX is 2 after
        // 0.25 s.
        startTweenTailGravityX(Player.sharedPlayer().leftRightSpeed / timeFactor, 0);
    }

    private void onSwitchRight() {

        // Mirror of onSwitchLeft with the strength negated.
        gravityX = -maxForceLeftRight;
        startTweenTailGravityX(Player.sharedPlayer().leftRightSpeed / timeFactor, 0);
    }
}
