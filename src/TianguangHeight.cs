using UnityEngine;

public class TianguangHeight : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// While the death animation plays the height is frozen, so the light stops following the
		// falling player.
		if (Player.sharedPlayer() != null && !Player.sharedPlayer().inDieAnimation)
		{
			// Keeps this object one unit below the player's local height, e.g. player at y 12 puts
			// it at y 11; x and z stay as set.
			transform.localPosition = new Vector3(transform.localPosition.x,Player.sharedPlayer().transform.localPosition.y - 1,transform.localPosition.z);
		}
	}
}
