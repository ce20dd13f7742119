using UnityEngine;

public class SkipStator : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	/// <summary>
	/// Starts the skip, then deactivates itself so it fires once.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon") {
			Player script = Player.sharedPlayer ();
			script.SkipStart ();
			gameObject.SetActive (false);
		}
	}
}
