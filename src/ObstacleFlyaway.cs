/*
 * Launches obstacles the player smashes into a scripted arc, then swaps them for a burst effect
 * when they come back down. Flyaway records a FlyawayStatus per object, and Update advances each
 * unfinished one in the player's road frame, using Player.dt and stopping while paused. Once an
 * object falls back below its start band, ShowEffect hides it and plays the effect. A coroutine
 * removes its entry one second later, so isFlyingaway stays true from launch until then.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObstacleFlyaway : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares it: launches alternate left and right across the whole
	/// scene.
	/// </summary>
	private static bool goLeft = false;

	private IDictionary<GameObject, FlyawayStatus> objectRotations = new Dictionary<GameObject, FlyawayStatus>();

	// Use this for initialization
	void Awake () {
	
	}
	
	// Use this for initialization
	void Start () {
		
	}

	public bool isFlyingaway(GameObject obj){
		return objectRotations.ContainsKey(obj);
	}

	private void ShowEffect(GameObject obj){
		GameObject effect = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/flyAwayDisappear", null, null);
		effect.transform.position = obj.transform.position;
		effect.transform.localRotation = Quaternion.identity;
		obj.SetActive(false);

		StartCoroutine(returnEffect(effect, obj));

		Player.sharedPlayer().obstacleFlyawayBoomAudio.Play();
	}

	private IEnumerator returnEffect(GameObject effect, GameObject obj){
		yield return new WaitForSeconds(1.0f);
		ObjectPool.DefaultObjectPool.returnObjectToPool(effect);
		objectRotations.Remove(obj);	
	}


	
	// Update is called once per frame
	void Update () {

		if(Player.sharedPlayer().isPause){
			return;
		}
		// Entries are only removed one second later in returnEffect, never during this loop, so
		// the dictionary is not changed while it is being enumerated.
		foreach(GameObject obj in objectRotations.Keys){
			FlyawayStatus status = objectRotations[obj];
			if(status.finished){
				continue;
			}

			// Velocity is updated before position, so each step uses the newly changed vertical
			// speed.
			status.velocityY += status.gravity * Player.dt;
			status.localY += status.velocityY * Player.dt;

			obj.transform.position += status.up * status.velocityY * Player.dt + status.forward * status.velocityZ * Player.dt + status.right * status.velocityX * Player.dt;
			// The rotation is a fixed number of degrees per Update call and is not scaled by dt.
			obj.transform.Rotate(new Vector3(status.rotateVelocityX, 0, status.rotateVelocityZ));

			// For a launched object localY rises from 0 to about 6 and then falls; it finishes on
			// the way down once it drops below 5, roughly 0.56 s after launch.
			if(status.localY < 5 && status.velocityY < 0){
				status.finished = true;
				ShowEffect(obj);
			}
		}
	}

	public void Flyaway(GameObject obj){
		// Objects with these names are never launched and are left in place.
		if(obj.name.Equals("T_LQ_dangban") || obj.name.StartsWith("Platform") || obj.name.StartsWith("ValleyWall") || obj.name.StartsWith("AS_L_thinN")){
			return;
		}

		Debug.Log("fly away obj " + obj.name);
		if(obj.name.Equals("T_L_H")){
			if(Player.sharedPlayer().lastTopKeeperObject == obj){
				Player.sharedPlayer().ClearTopLevelCountForTLS();
			}
		}

		Player.sharedPlayer().obstacleFlyawayAudio.Play();
		GameObject effectOnPlayer = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/wudi_pengzhuangfankui", null, null);
		// The hit effect is attached to the player's fifth child so it moves with the player, and
		// it goes back to the pool after one second.
		effectOnPlayer.transform.parent = Player.sharedPlayer().transform.GetChild(4);
		effectOnPlayer.transform.localPosition = Vector3.zero;
		effectOnPlayer.transform.localScale = Vector3.one;
		effectOnPlayer.transform.localRotation = Quaternion.identity;
		ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(effectOnPlayer, 1.0f);
		goLeft = !goLeft;

		FlyawayStatus newStatus = new FlyawayStatus();
		newStatus.up = Player.sharedPlayer().transform.parent.up.normalized;
		newStatus.forward = Player.sharedPlayer().transform.parent.forward.normalized;
		newStatus.right = Player.sharedPlayer().transform.parent.right.normalized;

		// v = gt
		// h = vt /2

		float h = 6;
		float t = 0.4f;
		// With h = 6 and t = 0.4, gravity = -2*6/0.16 = -75 and velocityY = 75*0.4 = 30, so the
		// object peaks 6 units up after 0.4 s.
		newStatus.gravity = - 2 * h / (t * t);
		newStatus.velocityY = - newStatus.gravity * t;
		// The forward speed is 100 above the road speed, so the object moves ahead of the player.
		newStatus.velocityZ = Player.sharedPlayer().roadFollower.speed + 100;
		newStatus.velocityX = goLeft ? -15 : 15;
		newStatus.rotateVelocityZ = goLeft ? -2 : 2;
		newStatus.rotateVelocityX = 0.5f;
		newStatus.localY = 0;
		objectRotations[obj] = newStatus;

		// Update the in-game stats.
		Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_OBSTACLE_FLY_AWAY, 1f);

	}
}
