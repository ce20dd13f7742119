using UnityEngine;

public class TurnCameraEnd : MonoBehaviour 
{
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
			if(turningCamera  == null)
			{
				// The lookup is cached after the first entry; the road follower must have a
				// TurningCamera.
				turningCamera = Player.sharedPlayer().roadFollower.GetComponent<TurningCamera>();
			}
			
			turningCamera.EndTurnCamera(transitionTime);
		}
	}
}
