/*
 * When the object named PlayerNoumenon enters, corrects the Path on the parent's first child and
 * hands that path and xiangLevelName to the player. On leaving, it clears the player's
 * hasSwitchedToXiang flag.
 */
using UnityEngine;

public class XiangTrigger : MonoBehaviour
{
		public string xiangLevelName;


	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter (Collider other)
	{
		GameObject otherGameObject = other.gameObject;
			
		if (otherGameObject.name == "PlayerNoumenon") {
			// The parent's first child must carry a Path component, or this line fails.
			transform.parent.GetChild(0).GetComponent<Path>().CorrectPath();
			Player playerScript = Player.sharedPlayer ();
			
			playerScript.xiangLevelName		= xiangLevelName;
			playerScript.xiangPath		= transform.parent.GetChild(0).GetComponent<Path>();
		} 
	}
	
	
	void OnTriggerExit (Collider other)
	{
		GameObject otherGameObject = other.gameObject;
			
		if (otherGameObject.name == "PlayerNoumenon") {
		
			Player.sharedPlayer().hasSwitchedToXiang = false;
		}
	}
}
