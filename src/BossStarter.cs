/*
 * Starts the boss fight when the player touches this pooled trigger, unless boss mode is already
 * on, so a second trigger cannot create a second boss. The trigger then returns to the pool.
 */
using UnityEngine;
using Holoville.HOTween;

public class BossStarter : MonoBehaviour
{
	void Start ()
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon" && !Player.sharedPlayer ().GetIsBossMod ()) {
			Player.sharedPlayer ().SetIsBossMod (true);
			Player.sharedPlayer ().gameObject.AddComponent<BossController> ().CreatBoss ();
			ObjectPool.DefaultObjectPool.returnObjectToPool (this.gameObject);
			Debug.Log ("<color=teal>InBoss:</color> ");
		}
		
	}
}
