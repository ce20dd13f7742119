/*
 * Times the shield power-up on the player: duration is -1 while inactive and counts up in
 * Player.dt steps from 0 once OnShield runs. Update ends it at totalTime, which Start reads from
 * the tool service, while OnShieldCrashed ends it at once; both paths recycle the shield particle
 * and may grant three seconds of invincibility.
 */
using System.Collections;
using UnityEngine;

public class Shield : MonoBehaviour {

	private float duration = -1f;

	private float totalTime = 6f;

	public void OnShieldCrashed() {
		Player.sharedPlayer().shieldCrushAudio.Play();

		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_DIE);

		this.duration = -1f;

		transform.GetComponent<ToolParticleActiveManager>().RecycleShieldParticle();

		GameObject shieldCrashedParticle = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/hudun_pengzhuangxiaoshi", null, null);
		shieldCrashedParticle.transform.parent = Player.sharedPlayer().transform.GetChild(4);
		shieldCrashedParticle.transform.localPosition = Vector3.zero;
		shieldCrashedParticle.transform.localRotation = Quaternion.identity;
		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(shieldCrashedParticle, 2f);
		
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_TIMER_KILL);

		// Invincibility is skipped if a death rush is running or enlarging already grants it.
		if (Player.sharedPlayer().deathRushDuration < 0f && !Player.sharedPlayer().enlargeInvincible) {
			Player.sharedPlayer().InvincibleStart(3f);
		}
	}

	public void OnShield() {
		transform.GetComponent<ToolParticleActiveManager>().CreateGetToolParticle();

        // A shield picked up while one is active keeps its existing particle; only the timer
        // restarts from 0.
        if (this.duration < 0f) {
			transform.GetComponent<ToolParticleActiveManager>().CreateShieldParticle();
        }

		Hashtable _ht = new Hashtable();
		_ht.Add("ToolType", TOOL_TYPE.SHIELD);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN, _ht);

        this.duration = 0f;

        Player.sharedPlayer().inShield = true;
	}

	// Use this for initialization
	void Start () {


		this.totalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.SHIELD);

	}
	
	// Update is called once per frame
	void Update () {
		// The timer does not advance during flight or pause.
		if ((this.duration >= 0f) && !Player.sharedPlayer().isFlight && !Player.sharedPlayer().isPause) {

            this.duration += Player.dt;

            if (this.duration >= this.totalTime) {
                this.duration = -1f;
            
                Player.sharedPlayer().inShield = false;

				transform.GetComponent<ToolParticleActiveManager>().RecycleShieldParticle();

                if (!Player.sharedPlayer().enlargeInvincible && Player.sharedPlayer().deathRushDuration<0f) {
					Player.sharedPlayer().InvincibleStart(3f);

					Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_SHIELD_OVER, 1);
				}
			}
		}
	}

    public float GetDuration() {
        float currentDuration = duration;
        return currentDuration;
    }

    public void KillShield() {
        if (this.duration >= 0f) {
          
			// Pushes past totalTime so the next Update outside flight and pause runs the normal
			// expiry, e.g. with totalTime 6 duration becomes 7.
			this.duration = this.totalTime + 1f;
		}
	}
}
