using UnityEngine;

/// <summary>
/// The accelerator pickup: a short burst of speed during which the player cannot crash.
/// </summary>
public class SpeedManager : MonoBehaviour
{
    public float accelerateTime = 3f;
    public float speedRatio = 1.6f;

    /// <summary>
    /// -1 means no boost. A value of zero or more is the elapsed time.
    /// </summary>
    private float duration = -1;

    public void OnAccelerator()
    {
        Player player = Player.sharedPlayer();
        // A second pickup while boosted only restarts the timer.
        if (duration < 0)
        {
            player.roadFollower.speed = player.roadFollower.speedBackup * speedRatio;
            GetComponent<ToolParticleActiveManager>().CreatAcceleratorParticle();
        }
        duration = 0;
        player.InvincibleStart(accelerateTime + 1f);
    }

    void Update()
    {
        Player player = Player.sharedPlayer();
        if (duration >= 0 && !player.isPause)
        {
            duration += Player.dt;
            if (duration >= accelerateTime)
            {
                duration = -1;
                player.roadFollower.speed = player.roadFollower.speedBackup;
                GetComponent<ToolParticleActiveManager>().RecycleAcceleratorParticle();
            }
        }
    }
}
