using UnityEngine;

public class PlayerDownStart : MonoBehaviour {

    private Player playerScript;

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Trigger that starts a downward glide; the paired end trigger clears the switch and restores
    /// gravity.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "PlayerNoumenon")
        {
            playerScript = Player.sharedPlayer();
            playerScript.downFactorSwitch = true;
            
			Debug.Log("glide Start!");
        }//Ends 'if(other.gameObject.name == "PlayerNoumenon")'

    }//Ends OnTriggerEnter


}
