/*
 * Shows and hides the player page panel, which is its first child, in response to navigation and
 * panel notifications. Showing the panel posts requests to refresh the bag and the information
 * view. Hiding it posts an upgrade cancel first, while the panel is still active.
 */
using UnityEngine;

public class PlayerPageController : MonoBehaviour 
{
	GameObject playerPageController;
	GameObject downSlid;

	GameObject playerState;
	// Use this for initialization
	void Start () 
	{
		playerPageController = transform.GetChild(0).gameObject;

		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHOW_PLAYER_PANEL);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_HIDE_PLAYER_PANEL);
		
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.PLAYER_PAGE);
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.PLAYER_PAGE);
		// When the page starts, the ninth child of the panel gets a ConfirmButtonControl.
		downSlid = transform.GetChild(0).transform.GetChild(8).gameObject;
		downSlid.AddComponent<ConfirmButtonControl>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void UiNavigationShowPLAYER_PAGE()
	{
		playerPageController.SetActive(true);
		// Posted only after the panel is activated.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG);
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_REFRESH_UPDATE_INFORMATION);
	}
	public void UiNavigationHidePLAYER_PAGE()
	{
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_UPGRADE_CANCEL);
		playerPageController.SetActive(false);
	}
}
