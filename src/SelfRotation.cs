using UnityEngine;

public class SelfRotation : MonoBehaviour {
    public Vector3 rotation;
    public bool isStartRandomZ;
	// Use this for initialization
	void Start () {
        if(isStartRandomZ){
            // Picks a whole-degree Z start between 1 and 179, so copies don't spin in step.
            int temp = Random.Range(1,180);
            this.transform.localEulerAngles = new Vector3(0,0,temp);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Rotation is degrees per unit of Player.dt, not Time.deltaTime.
        this.transform.Rotate( rotation *Player.dt) ;
	}
}
