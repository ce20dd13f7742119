/*
 * Shows or hides the team list by moving its first child between the origin and far off-screen
 * (-99999), keeping it active throughout. Start subscribes to the show and hide notifications and
 * finds the HomeControler. Hiding also asks the event detail page to refresh its team box when
 * that page is current, then re-checks the badge lock.
 */
using UnityEngine;

public class PlayerListPanelShow : MonoBehaviour
{
	private GameObject controlActive;
	private HomeControler homeControler;
	private NotificationCenter playerShowCenter;

	private void Start ()
	{
		playerShowCenter = NotificationCenter.DefaultCenter;
		playerShowCenter.AddObserver (this, NotificationConstant.UI_TEAM_LIST_SHOW);
		playerShowCenter.AddObserver (this, NotificationConstant.UI_TEAM_LIST_HIDE);
		homeControler = GameObject.Find ("HomePage").GetComponent<HomeControler> ();
		controlActive = transform.GetChild (0).gameObject;
		controlActive.SetActive (true);
		controlActive.transform.localPosition = new Vector3 (-99999, -99999, 0);
	}

	private void Update ()
	{

	}

	public void TeamListShow ()
	{
		
		controlActive.transform.localPosition = Vector3.zero;
	}

	public void TeamListHide ()
	{
		if (NavigationController.GetCurrentNavigationStatus ().navigationStep == NavigationStep.EVENT_DETAIL_PAGE) {
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_EVENT_DETAIL_REFRESH_TEAMBOX);
		}
		controlActive.transform.localPosition = new Vector3 (-99999, -99999, 0);
		homeControler.CheckBadgeIsLock ();
	}
}
