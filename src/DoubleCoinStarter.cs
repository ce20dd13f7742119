using UnityEngine;

public class DoubleCoinStarter : MonoBehaviour
{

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
			// Ignored during a death rush. Otherwise the pickup hides itself after starting the
			// effect.
			if (Player.sharedPlayer().deathRushDuration >= 0)
				return;
            Player p = Player.sharedPlayer();
            p.GetComponent<DoubleCoinManager>().OnDoubleCoin();
            gameObject.SetActive(false);
        }
    }
}
