using UnityEngine;
using System.Collections;

/// <summary>
/// Switches the home UI's pages. A page is asked for by posting UI_NAVIGATION_PAGE_SHOW with the
/// step under CURRENT_NAVIGATION_KEY; the page shown before is hidden with UiNavigationHide + its
/// step, then the asked one is shown with UiNavigationShow + its step and the same data.
/// </summary>
public class NavigationController : MonoBehaviour
{
	public const string UI_NAVIGATION_SHOW = "UiNavigationShow";
	public const string UI_NAVIGATION_HIDE = "UiNavigationHide";
	public const string CURRENT_NAVIGATION_KEY = "CURRENT_NAVIGATION_KEY";

	private static NavigationStatus currentStatus = new NavigationStatus();

	public static NavigationStatus GetCurrentNavigationStatus()
	{
		return currentStatus;
	}

	void Awake()
	{
		// A freshly loaded home UI shows no navigation page.
		currentStatus = new NavigationStatus();
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW);
	}

	// The pages' back button: the page shown is hidden and home shows no navigation page.
	void NavigationBack()
	{
		Hashtable data = new Hashtable();
		data.Add(CURRENT_NAVIGATION_KEY, NavigationStep.NONE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
	}

	void NavigationPageShow(Notification notif)
	{
		NavigationStatus status = new NavigationStatus();
		status.navigationStep = (NavigationStep)notif.data[CURRENT_NAVIGATION_KEY];
		status.data = notif.data;
		// Most Hide handlers destroy the page, so only a page that was shown is hidden.
		if (currentStatus.navigationStep != NavigationStep.NONE)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, UI_NAVIGATION_HIDE + currentStatus.navigationStep, currentStatus.data);
		}
		currentStatus = status;
		NotificationCenter.DefaultCenter.PostNotification(this, UI_NAVIGATION_SHOW + status.navigationStep, status.data);
	}
}
