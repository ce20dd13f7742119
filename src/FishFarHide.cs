using UnityEngine;

/// <summary>
/// Trigger that posts the hide fish-far notification when the player enters it.
/// </summary>
public class FishFarHide : MonoBehaviour {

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
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_HIDE_FISH_FAR);
        }
    }
}
