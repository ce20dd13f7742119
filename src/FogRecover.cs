/*
 * On trigger entry, copies the follow camera's fog settings into the scene's fog, posts the
 * normal-skybox notification and plays a particle system. Awake caches that particle system once,
 * so it is ready before any trigger event.
 */
using UnityEngine;

public class FogRecover : MonoBehaviour {

	ParticleSystem tianguang;
	
	// Use this for initialization
	void Awake () {

		// Fixed path: the player's parent, its child named fish-far, then the first child twice;
		// renaming or reordering that hierarchy breaks this lookup.
		tianguang = Player.sharedPlayer ().transform.parent.FindChild ("fish-far").GetChild (0).GetChild (0).GetComponent<ParticleSystem> ();
	}
	
	void Start () {
	
	}
	void Update () {
	

	}

	void OnTriggerEnter(Collider other)
	{

		RenderSettings.fogColor = Player.sharedPlayer ().roadFollower.followCamera.fogColor;
		RenderSettings.fogDensity = Player.sharedPlayer ().roadFollower.followCamera.fogDensity;
		RenderSettings.fogStartDistance = Player.sharedPlayer ().roadFollower.followCamera.fogStart;
		RenderSettings.fogEndDistance = Player.sharedPlayer ().roadFollower.followCamera.fogEnd;

	




		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_ON_SHOW_NORMAL_SKYBOX);

		tianguang.Play ();

		

	}

}
