using UnityEngine;

public class SideMoveEnabler : MonoBehaviour {
	
    private SideMover sideMover;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other) {
        if (other.gameObject.name == "PlayerNoumenon") {
            // The parent's SideMover is looked up on first player contact, then cached.
            if (sideMover == null) {
                sideMover = transform.parent.GetComponent<SideMover>();
                }

            // The guard means repeated triggers do not call Move again.
            if (!sideMover.IsMoved()) {
                sideMover.Move();
                }
            }
	}
}
