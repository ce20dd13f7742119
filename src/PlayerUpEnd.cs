using UnityEngine;

public class PlayerUpEnd : MonoBehaviour {

    private Player playerScript;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Trigger that ends an upward glide; it mirrors the down-glide end trigger with gravity
    /// negated.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();

            playerScript.velocityY = 0;
            // Gravity is set to -14 here, the opposite sign of the down-glide end trigger.
            playerScript.gravity = -14;
            playerScript.upFactorSwitch = false;
            
			Debug.Log("up glide End!");
        }
    }//Ends OnTriggerEnter
}
