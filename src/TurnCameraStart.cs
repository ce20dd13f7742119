/*
 * Passes this trigger's yaw, pitch, backward amount and transition time to the road follower's
 * TurningCamera when PlayerNoumenon enters.
 */
using UnityEngine;

public class TurnCameraStart : MonoBehaviour {
	
	public float turnYaw;
	public float turnPitch;
	public float turnBackward;
	
	TurningCamera turningCamera;
	
	public float transitionTime = 0.2f;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			// The TurningCamera is looked up on the first entry and cached for later ones.
			if(turningCamera  == null)
			{
				turningCamera = Player.sharedPlayer().roadFollower.GetComponent<TurningCamera>();
			}
		
			turningCamera.StartTurnCamera(turnYaw,turnPitch,turnBackward, transitionTime);
		}
	}
}
