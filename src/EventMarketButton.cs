using UnityEngine;
using System.Collections;

public class EventMarketButton : MonoBehaviour
{	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	//点击跳转到赛事商店页面
	public void GotoEventMarket(){
		// Asks navigation to show EVENT_MARKET, passed under the current-navigation key.
		Hashtable toHash = new Hashtable();
		toHash.Add(NavigationController.CURRENT_NAVIGATION_KEY,NavigationStep.EVENT_MARKET);
		NotificationCenter.DefaultCenter.PostNotification(this,
			NotificationConstant.UI_NAVIGATION_PAGE_SHOW, toHash);
	}
}
