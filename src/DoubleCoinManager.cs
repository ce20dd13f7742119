/*
 * Runs the double-coin power-up. OnDoubleCoin sets the player's coin multiplier to 2 and starts
 * the timer. Update advances the timer by Player.dt, except during flight or pause. When the timer
 * reaches the tool's duration, the multiplier returns to 1, the effect particle is recycled and an
 * off notification is posted.
 */
using UnityEngine;
using System.Collections;

public class DoubleCoinManager : MonoBehaviour
{
    float totalTime;

    GameObject fx;

    /// <summary>
    /// Elapsed effect time; -1 means the effect is off.
    /// </summary>
    float duration = -1;

    // Use this for initialization
    void Start()
    {
        totalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DOULE_COIN);
    }

    public void OnDoubleCoin()
    {
        transform.GetComponent<ToolParticleActiveManager>().CreateGetToolParticle();
        // A pickup while the effect is active only resets the timer to 0, so the effect particle
        // is not created twice.
        if (duration < 0)
        {
            transform.GetComponent<ToolParticleActiveManager>().CreateDoubleCoinParticle();
        }
        Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_DOUBLECOIN_EFFECTION, 1);
        Hashtable h = new Hashtable();
        h.Add("ToolType", TOOL_TYPE.DOULE_COIN);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN, h);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_DOUBLE_COIN_EFFECT_ON);
        duration = 0;
        Player.sharedPlayer().coinMultiplier = 2;
        Player.sharedPlayer().eatToolAudio.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if (duration >= 0 && !Player.sharedPlayer().isFlight && !Player.sharedPlayer().isPause)
        {
            duration += Player.dt;
            if (duration >= totalTime)
            {
                duration = -1;
                Player.sharedPlayer().coinMultiplier = 1;
                transform.GetComponent<ToolParticleActiveManager>().RecycleDoubleCoinParticle();
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_DOUBLE_COIN_EFFECT_OFF);
            }
        }
    }

    public void KillDoubleCoin()
    {
        if (duration >= 0)
        {
            // Pushing past totalTime makes the next Update that advances the timer end the effect.
            duration = totalTime + 1;
        }
    }
    public float GetDuration()
    {
        float v = this.duration;
        return v;
    }
}
