using UnityEngine;

/// <summary>
/// Trigger that lets the player move left and right again.
/// </summary>
public class LeftRightDefreezer : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    // Update is called once per frame
    void Update()
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Debug.Log("left right freezer " + transform.position + " " + name);
            // 解除左右冻结
            Player.sharedPlayer().setFreezeLeftRight(false);
        }
    }
}
