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
			// The follow camera is expected on the player's parent object.
			FollowCamera camera = Player.sharedPlayer().transform.parent.GetComponent<FollowCamera>();
			// Restores the default camera target set aside by CameraSwitchOn.
			camera.targetObject = GameObject.Find("cameraTarget");
		}
	}
}
