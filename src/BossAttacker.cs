/*
 * Flies a pooled projectile in an arc from where the player touches it to the boss, then reports a
 * hit. OnTriggerEnter sets up the launch, and only in boss mode. Each frame, Update then steps the
 * position by Player.dt and re-aims sideways at the boss. Once the projectile reaches the boss's
 * depth, it posts a notification and goes back to the pool.
 */
using UnityEngine;

public class BossAttacker : MonoBehaviour
{
	private GameObject bossObj;
	private bool startMove;
	private float velocityX;
	private float velocityZ;
	private float height = 2.5f;
	private float myTime = 1.0f;
	//落点减起点的时间
	private float velocityY;
	private float gravatY;
	private Vector3 targetPosition;
	private float vt;

	void Start ()
	{

	}

	void OnTriggerEnter (Collider other)
	{

		//Boss的判定
		if (other.gameObject.name == "PlayerNoumenon" && Player.sharedPlayer ().GetIsBossMod ()) {

			// With height 2.5 and time 1, gravity is 2*2.5/1 = 5 and launch speed is 5, so the arc
			// peaks 2.5 units up after one second.
			gravatY = height / (myTime * myTime) * 2;
			velocityY = gravatY * myTime;		

			vt = myTime;
			bossObj = Player.sharedPlayer ().transform.parent.FindChild ("Boss").transform.GetChild (0).gameObject;
			// Reparenting to the boss's parent puts the projectile and boss in the same local
			// space, so their localPosition values can be compared.
			this.transform.parent = bossObj.transform.parent;

			velocityZ = Mathf.Abs (bossObj.transform.localPosition.z - this.transform.localPosition.z + 4) / myTime;

			startMove = true;
			
		}
	}
	
	void Update ()
	{
		if (startMove) {
			if (Player.sharedPlayer ().GetIsBossMod ()) {

				//修改落点
				targetPosition = bossObj.transform.localPosition;

			}
			// vt counts down the time left for the flight; Abs keeps it positive once it passes
			// zero.
			vt = Mathf.Abs (vt - Player.dt);
			//水平速度
			velocityX = Mathf.Abs (targetPosition.x - this.transform.localPosition.x) / vt;

			//竖直速度
			velocityY = velocityY - gravatY * Player.dt;


			if (targetPosition.x < this.transform.localPosition.x) {
				velocityX = -velocityX;
			} else {
				velocityX = Mathf.Abs (velocityX);
			}

			if (velocityX > 50) {
				Debug.Log ("<color=teal>You shot too fast!</color> ");
				velocityX = 0;
			}


			this.transform.localPosition = new Vector3(this.transform.localPosition.x + velocityX * Player.dt, 
			                               this.transform.localPosition.y + velocityY * Player.dt, 
			                               this.transform.localPosition.z + velocityZ * Player.dt);

			Debug.Log (this.transform.localPosition);
			if (this.transform.localPosition.z >= targetPosition.z) {
				startMove = false;
				ReturnObjectPool ();
			}
			
		}
		
	}

	private void ReturnObjectPool ()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ATTACK_BOSS);
		ObjectPool.DefaultObjectPool.returnObjectToPool (this.transform.gameObject);
	}
}
