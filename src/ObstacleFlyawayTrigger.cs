/*
 * Holds the flight state for an obstacle being knocked away. A trigger hands the obstacle's whole
 * root object to the player's ObstacleFlyaway component when the player's body touches it while
 * enlarged and invincible.
 */
using UnityEngine;

public class FlyawayStatus
{
    public Vector3 up;
    public Vector3 forward;
    public Vector3 right;
    public Vector3 flyPosition;

    // flying obstacle's position state
    public float velocityY;
    public float velocityZ;
    public float velocityX;
    public float rotateVelocityZ;
    public float rotateVelocityX;
    public float gravity;

    // object in an obstacle
    public float localY;

    // has finished?
    public bool finished;
}

public class ObstacleFlyawayTrigger : MonoBehaviour
{
    ObstacleFlyaway flyaway;

    // Use this for initialization
    void Start()
    {
        // This is looked up once from the shared player, so the player must exist before this
        // trigger starts.
        flyaway = Player.sharedPlayer().GetComponent<ObstacleFlyaway>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon" && Player.sharedPlayer().enlargeInvincible)
        {
            Transform trans = transform;
            // Climbs to the topmost ancestor so the entire obstacle flies away, not just the child
            // holding this collider.
            while (trans.parent != null)
            {
                trans = trans.parent;
            }
            GameObject o = trans.gameObject;
            flyaway.Flyaway(o);
            return;
        }
        
    }
}
