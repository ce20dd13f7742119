using UnityEngine;

/// <summary>
/// Shows the saved total diamond count. It refreshes on start and on each diamond refresh
/// notification.
/// </summary>
public class UITotalDiamond : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_DIAMOND_COUNT, null);
		RefreshDiamondCount();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RefreshDiamondCount()
	{
		int diamondCount = ServiceFactory.SharedFactory.GetUserInfoService().GetDiamondCount();
		gameObject.GetComponent<UILabel>().text = string.Empty + diamondCount;
	}
}
