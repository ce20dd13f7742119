using UnityEngine;

public class WhaleTrigger : MonoBehaviour
{
	public GameObject whale;
	private Player playerScript;	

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
		GameObject otherGameObject = other.gameObject;

		if (otherGameObject.name == "PlayerNoumenon") {
			Debug.Log ("wahle");
			playerScript = Player.sharedPlayer ();
			playerScript.WhaleStart ();
			
			// Removing the zone after the first touch by the player keeps WhaleStart from running
			// again for this trigger.
			Destroy (this.transform.gameObject); 		
		} 
	

	}
}
