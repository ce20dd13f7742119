using UnityEngine;

public class SpeedResetter : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only the object named "PlayerNoumenon" counts; any other collider entering the trigger
	/// leaves the speed alone.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon")
		{
			Player.sharedPlayer().roadFollower.speed = 25;
		}
	}
}
