using UnityEngine;

public class CameraSwitchOn : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only the collider named "PlayerNoumenon" triggers the switch.
		if(other.gameObject.name == "PlayerNoumenon")
		{	
			Debug.Log("switch camera!");
			FollowCamera camera = Player.sharedPlayer().roadFollower.followCamera;
			// Moves the camera to the alternate target until CameraSwitchOff restores it.
			camera.targetObject = GameObject.Find("cameraSwitchTarget"); 
		}
	}
}
