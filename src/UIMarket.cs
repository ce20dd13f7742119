/*
 * Keeps the market panel hidden until a coin or diamond notification arrives, then shows the panel
 * and opens the matching tab.
 */
using UnityEngine;

public class UIMarket : MonoBehaviour {
    private NotificationCenter marketShowCenter;
    private GameObject Market;

    public GameObject coinTabButton;
    public GameObject diamondTabButton;
	// Use this for initialization
	void Start () {
        marketShowCenter = NotificationCenter.DefaultCenter;
        marketShowCenter.AddObserver(this, NotificationConstant.UI_MARKET_COIN_ACTIVE_CONTROLER, null);
        marketShowCenter.AddObserver(this, NotificationConstant.UI_MARKET_DIAMOND_ACTIVE_CONTROLER, null);
        // The market panel must be this object's first child. Observers are registered in Start,
        // so notifications posted earlier are missed.
        Market = transform.GetChild(0).gameObject;
        Market.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void MarketCoinActiveControler()
    {
        Market.SetActive(true);
        coinTabButton.GetComponent<MarketCoinTab>().Show();
    }

    void MarketDiamondActiveControler()
    {
        Market.SetActive(true);
        diamondTabButton.GetComponent<MarketDiamondTab>().Show();
    }
}
