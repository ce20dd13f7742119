using UnityEngine;

public class CameraSwitchOff : MonoBehaviour 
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
			Debug.Log("switch camera back!");
			FollowCamera camera = Player.sharedPlayer().roadFollower.followCamera;
			// Restores the default camera target set aside by CameraSwitchOn.
			camera.targetObject = GameObject.Find("cameraTarget");
		}
	}
}
