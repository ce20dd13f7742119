/*
 * Runs the magnet power-up timer. OnMagnet starts or restarts it and turns on the MagnetTrigger
 * collider, the player's magnetBuff, the particle, a countdown notification and the sounds. Update
 * turns them off once the elapsed time reaches the tool duration.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MagnetManager : MonoBehaviour
{

    public void Start()
    {
        totalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.MAGNET);
    }

    private float totalTime;
    /// <summary>
    /// A value of -1 means no magnet is active. Otherwise it holds the seconds elapsed since the
    /// last pickup.
    /// </summary>
    private float duration = -1;
    private GameObject fx;
    private GameObject magnetTrigger;

    public void OnMagnet()
    {
        if (magnetTrigger == null)
        {
            magnetTrigger = GameObject.Find("MagnetTrigger").gameObject;
        }

        transform.GetComponent<ToolParticleActiveManager>().CreateGetToolParticle();
        // A pickup while the magnet is already active only resets the timer, so the magnet
        // particle is not created twice.
        if (duration < 0)
        {
            transform.GetComponent<ToolParticleActiveManager>().CreateMagnetParticle();
        }

        magnetTrigger.collider.enabled = true;

        Player.sharedPlayer().magnetBuff = true;
        duration = 0;

        //显示道具倒计时
        Hashtable ht = new Hashtable();
        ht.Add("ToolType", TOOL_TYPE.MAGNET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN, ht);

        Player.sharedPlayer().magnetAudio.Play();
        StartCoroutine(startLoopMagnetAudio());
    }

    IEnumerator startLoopMagnetAudio()
    {
        yield return new WaitForSeconds(0.4f);
        Player.sharedPlayer().magnetLoopAudio.Play();
    }

    public float GetDuration()
    {
        float tmp = duration;
        return tmp;
    }
    // Update is called once per frame
    void Update()
    {
        if (duration >= 0 && !Player.sharedPlayer().isFlight && !Player.sharedPlayer().isPause)
        {
            // Time does not advance while the player is flying or paused.
            duration += Player.dt;
            if (duration >= totalTime)
            {
                duration = -1;
                Player.sharedPlayer().magnetBuff = false;
                transform.GetComponent<ToolParticleActiveManager>().RecycleMagnetParticle();
                magnetTrigger.collider.enabled = false;
                Player.sharedPlayer().magnetLoopAudio.Stop();
            }
        }
    }

    public void KillMagnet()
    {
        if (duration >= 0)
        {
            // Pushing the time past totalTime lets the next Update that advances the timer run the
            // normal shutdown.
            duration = totalTime + 1;
        }
    }
}
