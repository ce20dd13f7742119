/*
 * When an object named Momo enters the trigger, this spawns a SeaRoad_S resource and starts a
 * 5.5-second timer. The timer then destroys this object's parent. Pause and return notifications
 * stop and restart the timer.
 */
using UnityEngine;

public class SeaRoadCreator : MonoBehaviour {

    public GameObject seaRoad;

    float existLife;
    bool existStart;

    bool paues;

    NotificationCenter pauseCenter;
	// Use this for initialization
	void Start () {
        pauseCenter = NotificationCenter.DefaultCenter;
        pauseCenter.AddObserver(this, "PauseGame");
        pauseCenter.AddObserver(this, "ReturnGame");
	}
	
	// Update is called once per frame
	void Update () {
        if (existStart && !paues)
        {
            existLife += Time.deltaTime;

            // Only unpaused frames count, so pauses lengthen the parent's life.
            if (existLife >= 5.5f)
            {
                Debug.Log("Destroy！");
                existLife = 0;
                Destroy(transform.parent.gameObject);
            }
        }
	}

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name == "Momo") {
            existStart = true;
            Debug.Log("start creat");
            seaRoad = (GameObject)Instantiate(Resources.Load("SeaRoad_S"));
            // The new road sits at height -1, 20 units ahead along z from the trigger.
            seaRoad.transform.position = new Vector3(transform.position.x, -1f, transform.position.z + 20);
        }
    }

    void ReturnGame()
    {
        paues = false;
    }

    void PauseGame()
    {
        paues = true;
    }
}
