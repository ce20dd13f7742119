using UnityEngine;

/// <summary>
/// Button that asks UIMarket to open on the coin tab.
/// </summary>
public class UIMarketShowCoin : MonoBehaviour {

    private NotificationCenter marketShowCenter;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {
        // Uses DefaultCenter directly, so the unassigned field is never needed here.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MARKET_COIN_ACTIVE_CONTROLER);
    }
}
