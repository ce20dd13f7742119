using UnityEngine;

/// <summary>
/// Shows the saved total coin count. It refreshes on start and on each coin refresh notification.
/// </summary>
public class UITotalCoin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_COIN_COUNT);
		RefreshCoinCount();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RefreshCoinCount()
	{
		int coinCount = ServiceFactory.SharedFactory.GetUserInfoService().GetCoinCount();
		gameObject.GetComponent<UILabel>().text = string.Empty + coinCount;
	}
}
