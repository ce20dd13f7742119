/*
 * Runs the enlarge power-up on the player's fourth child. Two reusable HOTween sequences scale it
 * up (to 3, then 2.5) and back (to 3, then 1). OnEnlarge plays the grow sequence, restarts the
 * timer and swaps normal invincibility for enlargeInvincible. Update advances the timer by
 * Player.dt outside pause. At the tool's duration it plays the shrink sequence, recycles the
 * particle, calls InvincibleStart(3) and clears enlargeInvincible. Awake builds both sequences, so
 * it must run before OnEnlarge.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class Enlarge : MonoBehaviour
{

    GameObject fx;
    Holoville.HOTween.Sequence seq;
    Holoville.HOTween.Sequence seqBack;

    /// <summary>
    /// Elapsed enlarge time; -1 means not enlarged. isEnlarging and GetDuration read this value.
    /// </summary>
    float enlargeDuration = -1;
    /// <summary>
    /// This default of 5 applies only until Start reads the tool duration.
    /// </summary>
    float enlargeTotalTime = 5;

    // Use this for initialization
    void Start()
    {
        enlargeTotalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.ENLARGE);
    }

    void Awake()
    {
        seq = new Sequence();

        // Kept alive after completing so that Restart can replay it on every pickup.
        seq.autoKillOnComplete = false;

        // Overshoots to 3 over 0.15, then settles at 2.5 over another 0.15, 0.3 in all.
        seq.Append(
            HOTween.To(
                    Player.sharedPlayer().transform.GetChild(3),        //object which we want to animate
                    .15f,                                               //duration
                    new TweenParms() .Prop("localScale", new Vector3(
                                                                        3f,     
                                                                        3f,
                                                                        3f))
                )
           );
        seq.Append(
            HOTween.To(
                    Player.sharedPlayer().transform.GetChild(3),        //object which we want to animate
                    .15f,                                               //duration
					new TweenParms().Prop("localScale", new Vector3(
																		2.5f,
                                                                        2.5f,
                                                                        2.5f))
                )
            );

        seqBack = new Sequence();

        seqBack.autoKillOnComplete = false;

        // The same overshoot to 3 comes before the drop to normal scale 1.
        seqBack.Append(
           HOTween.To(
                   Player.sharedPlayer().transform.GetChild(3),        //object which we want to animate
                   .15f,                                               //duration
                   new TweenParms().Prop("localScale", new Vector3(
                                                                       3f,
                                                                       3f,
                                                                       3f))
               )
          );
        seqBack.Append(
           HOTween.To(
                   Player.sharedPlayer().transform.GetChild(3),        //object which we want to animate
                   .15f,                                               //duration
                   new TweenParms().Prop("localScale", new Vector3(
                                                                       1f,
                                                                       1f,
                                                                       1f))
               )
           );

    }

    public void OnEnlarge()
    {
        seq.Restart();
        transform.GetComponent<ToolParticleActiveManager>().CreateGetToolParticle();
        // The particle is created only on the first pickup; a repeat pickup just resets the timer,
        // which extends the effect.
        if (enlargeDuration < 0)
        {
            transform.GetComponent<ToolParticleActiveManager>().CreateEnlargeParticle();
        }
        Hashtable h = new Hashtable();
        h.Add("ToolType", TOOL_TYPE.ENLARGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN, h);
        enlargeDuration = 0;
        // Normal invincibility is ended because enlargeInvincible covers the player while
        // enlarged.
        Player.sharedPlayer().EndInviceble();
        Player.sharedPlayer().enlargeInvincible = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (enlargeDuration >= 0 && !Player.sharedPlayer().isPause)
        {
            enlargeDuration += Player.dt;
            if (enlargeDuration >= enlargeTotalTime)
            {
                enlargeDuration = -1;
                seqBack.Restart();
                transform.GetComponent<ToolParticleActiveManager>().RecycleEnlargeParticle();
				Player.sharedPlayer().InvincibleStart(3);
                Player.sharedPlayer().enlargeInvincible = false;
            }
        }
    }

    public bool isEnlarging()
    {
        return enlargeDuration >= 0;
    }
    public float GetDuration()
    {
        float v = this.enlargeDuration;
        return v;
    }

    public void KillEnlarge()
    {
        if (enlargeDuration >= 0)
        {
            // Pushing past the total makes the next unpaused Update run the ending steps.
            enlargeDuration = enlargeTotalTime + 1;
        }
    }


}
