using UnityEngine;



public class MagnetTrigger : MonoBehaviour
{
    private Magnet coinScript;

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

        // Matches by exact object name, so renamed or cloned coins (named "Coin(Clone)") are
        // ignored.
        if (other.gameObject.name == "Coin")
        {
            // GetComponent returns null if the coin lacks a Magnet, and Suck would then throw.
            coinScript = other.gameObject.GetComponent<Magnet>();
            coinScript.Suck();
        }

    }
};
