using UnityEngine;

/// <summary>
/// Trigger that posts the show fish-far notification when the player enters it.
/// </summary>
public class FishFarShow : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SHOW_FISH_FAR);
        }
    }
}
