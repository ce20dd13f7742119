/*
 * Keeps a fish still until the player enters this trigger, then enables its RoadFollower at a
 * speed scaled from the player's own. Update advances the fish each frame from then on.
 */
using UnityEngine;

public class FishEnabler : MonoBehaviour {
    public GameObject fishRoadFollower;

    private RoadFollower roadFollower;

    public float playerSpeedRatio = 1f;

    private void Awake()
    {
        transform.parent.GetChild(2).gameObject.SetActive(false);
    }

	// Use this for initialization
	void Start () {
        roadFollower = fishRoadFollower.GetComponent<RoadFollower>();
	}
	
	// Update is called once per frame
	void Update () {
        if (roadFollower.enabled)
        {
            roadFollower.UpdatePosition();
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            roadFollower.enabled = true;

            // The speed is copied once, on entry. For example, a player speed of 20 with a ratio
            // of 1.5 gives 30.
            roadFollower.speed = Player.sharedPlayer().roadFollower.speed * playerSpeedRatio;
        }
    }
}
