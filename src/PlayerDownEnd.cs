using UnityEngine;

/// <summary>
/// Trigger that ends a downward glide when the runner body enters it.
/// </summary>
public class PlayerDownEnd : MonoBehaviour {

    private Player playerScript;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Only the object named "PlayerNoumenon" counts; any other collider entering is ignored.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();

            // Vertical speed is zeroed before gravity is set, so the runner does not carry glide
            // speed into normal falling.
            playerScript.velocityY = 0;
            playerScript.gravity = 14;
            playerScript.downFactorSwitch = false;
            
			Debug.Log("glide End!");
        }
    }//Ends OnTriggerEnter
}
