using UnityEngine;

public class PlayerUpStart : MonoBehaviour {

    private Player playerScript;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Trigger that starts an upward glide; the up-end trigger clears the switch.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            playerScript.upFactorSwitch = true;
            
			Debug.Log("glide Start!");
        }//Ends 'if(other.gameObject.name == "PlayerNoumenon")'

    }//Ends OnTriggerEnter


}
