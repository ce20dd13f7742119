/*
 * When the player enters this trigger, loads a Landscape prefab, places it ahead, and starts a
 * timer that destroys it after 5.4 seconds. PauseGame and ReturnGame notifications set and clear
 * the pause flag that freezes the timer.
 */
using UnityEngine;

public class LandscapeCreator : MonoBehaviour {

    public GameObject landscape;
    private float existLife;//存在时间
    private bool  existStart;//开始计时
    private bool paues;//暂停

    private NotificationCenter pauseCenter;


    // Use this for initialization
    void Start()
    {
        pauseCenter = NotificationCenter.DefaultCenter;
        pauseCenter.AddObserver(this, "PauseGame");
        pauseCenter.AddObserver(this, "ReturnGame");
    }

    // Update is called once per frame
    void Update()
    {
        if (existStart == true && paues == false)
        {
            // Only unpaused frame time counts, so a 2-second pause delays destruction by 2
            // seconds.
            existLife += Time.deltaTime;

            if (existLife >= 5.4f)
            {
                Debug.Log("Destroy landscape！");
                // existStart stays true after this, so the timer keeps running and counts again
                // from zero.
                existLife = 0;
                Destroy(landscape);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            existStart = true;
            Debug.Log("start landscape");
            // The integer overload excludes the upper bound, so this gives 1, 2 or 3.
            int sceneryNumer = UnityEngine.Random.Range( 1, 4);
            if (sceneryNumer == 1)
            {
                landscape = (GameObject)Instantiate(Resources.Load("Landscape"));
            }
            else if (sceneryNumer == 2)
            {
                landscape = (GameObject)Instantiate(Resources.Load("Landscape"));
            }
            else if (sceneryNumer == 3)
            {
                landscape = (GameObject)Instantiate(Resources.Load("Landscape"));
            }

            // The landscape is placed at the trigger's x, 20 units further along world z, at y -1.
            landscape.transform.position = new Vector3(transform.position.x, -1.0f,
                                         transform.position.z + 20);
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
