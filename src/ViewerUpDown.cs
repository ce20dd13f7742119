/*
 * Bobs a pooled object up and down on its local y axis. Reset takes the base height from the spawn
 * transform and picks a random start delay of 0 to 2 seconds. Once Update has counted past that
 * delay, the object eases from the base to base plus yUp and back again, each leg lasting
 * moveTimeForward, repeating while alive.
 */
using UnityEngine;

public class ViewerUpDown : PoolObjectBehavior {

    public float moveTimeForward = 0.3f;

    public float yUp = 0.5f;

    private float start;
    private float end;

    /// <summary>
    /// -1 means bobbing has not started yet; from 0 it counts time within the current leg.
    /// </summary>
    private float tweenDuration = -1f;

    private bool isForwarding;

    private bool alive;

    private float yBackup;

    private float randomStartDelay;

    private float duration;

    void Awake() {

        yBackup = transform.localPosition.y;
    }

    void Update() {

        if (alive) {

            // duration is only used to compare against the start delay.
            duration += Player.dt;

            if (tweenDuration < 0 && duration > randomStartDelay) {
                tweenDuration = 0;
            }

            if (tweenDuration >= 0) {
                tweenDuration += Player.dt;
                if (isForwarding) {

                    // With the defaults, a base y of 2 rises to 2.5 in 0.3 s and returns in 0.3 s,
                    // a 0.6 s cycle.
                    float tweenPercentage = tweenDuration / moveTimeForward;
                    transform.localPosition = new Vector3(transform.localPosition.x,
                                                          Quad.EaseInOut(tweenPercentage, start, end - start, 1f),
                                                          transform.localPosition.z);
                    if (tweenPercentage >= 1f) {

                        isForwarding = false;
                        // The leg timer restarts at 0 rather than keeping the overshoot, so each
                        // leg can run up to one frame long.
                        tweenDuration = 0;

                        start = end;
                        end = yBackup;
                    }
                }
                else {

                    // The downward leg also uses moveTimeForward as its length.
                    float tweenPercentage = tweenDuration / moveTimeForward;
                    transform.localPosition = new Vector3(transform.localPosition.x,
                                                          Quad.EaseInOut(tweenPercentage, start, end - start, 1f),
                                                          transform.localPosition.z);

                    if (tweenPercentage >= 1f) {

                        tweenDuration = 0;

                        isForwarding = true;

                        start = yBackup;
                        end = yBackup + yUp;
                    }
                }
            }
        }
    }

    public override void Reset(Transform bornTransform, Transform localTransform) {

        // Without a spawn transform, the reset is skipped and all earlier state stays as it was.
        if (bornTransform == null) {
            return;
        }

        yBackup = bornTransform.localPosition.y;

        alive = true;
        tweenDuration = -1f;
        isForwarding = true;
        duration = 0;

        randomStartDelay = UnityEngine.Random.value * 2;

        start = yBackup;
        end = yBackup + yUp;
    }
}
