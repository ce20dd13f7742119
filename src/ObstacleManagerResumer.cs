using UnityEngine;

public class ObstacleManagerResumer : MonoBehaviour {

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
            // Fires every time the player enters, so repeated entries post repeated resume
            // notifications.
            NotificationCenter.DefaultCenter.PostNotification(this , NotificationConstant.INGAME_ON_RESUME_OBSTACLE_MANAGER);
        }

    }
};
