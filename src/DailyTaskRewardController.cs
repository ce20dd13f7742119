using UnityEngine;

public class DailyTaskRewardController : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void SendRewardMessage ()
    {
        // The object's name must be a plain integer; it becomes the daily task index, and a
        // non-numeric name throws.
        int index = int.Parse (gameObject.name);
        transform.parent.parent.parent.parent.parent.parent.GetComponent<TaskPageController> ().DailyTaskGetReward (index);
    }
}
