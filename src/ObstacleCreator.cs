/*
 * Spawns one of three obstacle prefabs when the player's body enters this trigger, then removes it
 * after a fixed lifetime. A timer starts on entry and only advances while the game is not paused.
 * The pause state is kept by handlers for the PauseGame and ReturnGame notifications.
 */
using UnityEngine;

public class ObstacleCreator : MonoBehaviour {

    public GameObject obstacle;
    private float existLife;
    private bool existStart;

    private bool paues;

    private NotificationCenter pauseCenter;
    // Use this for initialization
    void Start () {

        // The names registered here match PauseGame and ReturnGame below, which toggle the flag
        // that freezes the lifetime timer.
        pauseCenter = NotificationCenter.DefaultCenter;
        pauseCenter.AddObserver(this, "PauseGame");
        pauseCenter.AddObserver(this, "ReturnGame");
    }

    // Update is called once per frame
    void Update () {
        
        if (existStart&&!paues)
        {
            existLife += Time.deltaTime;

            // Counting only unpaused frame time, the timer resets to zero at 5.4 seconds and
            // destroys the current obstacle.
            if (existLife >= 5.4f)
            {
                Debug.Log("Destroy obsticle！");
               
                existLife = 0;
                Destroy(obstacle);
            }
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

    void OnTriggerEnter(Collider other)
    {  if(other.gameObject.name=="PlayerNoumenon")
        {
            existStart = true;

            Debug.Log("start creat");
            

            // The integer overload of Range excludes its upper bound, so randomIndex is 1, 2 or 3,
            // one per prefab.
            int randomIndex = Random.Range(1, 4);
           
            if(randomIndex == 1)     
                obstacle = (GameObject)Instantiate(Resources.Load("Obstacle_1"));


            else if(randomIndex == 2)
                obstacle = (GameObject)Instantiate(Resources.Load("Obstacle_2"));

            else if (randomIndex == 3)
                obstacle = (GameObject)Instantiate(Resources.Load("Obstacle_3"));
            // The new obstacle is placed 20 units ahead of this trigger on z, at a fixed height of
            // -1.
            obstacle.transform.position = new Vector3(transform.position.x, -1, transform.position.z + 20);

           
        }
    }
    

}
