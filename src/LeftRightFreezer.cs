using UnityEngine;

/// <summary>
/// Trigger that stops the player moving left and right.
/// </summary>
public class LeftRightFreezer : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            // 冻结左右
            Player.sharedPlayer().setFreezeLeftRight(true);
        }
    }
}
