using UnityEngine;

/// <summary>
/// Button that asks UIMarket to open on the diamond tab.
/// </summary>
public class UIMarketShowDiamond : MonoBehaviour {

    private NotificationCenter marketShowCenter;
	// Use this for initialization
	void Start () {
        marketShowCenter = NotificationCenter.DefaultCenter;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnClick()
    {
        // The field is set in Start, so a click before Start would hit a null center.
        marketShowCenter.PostNotification(this, NotificationConstant.UI_MARKET_DIAMOND_ACTIVE_CONTROLER);
    }
}
