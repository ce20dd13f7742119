using UnityEngine;
using System.Collections;

/// <summary>
/// Starts the home UI scene on the object "UIPreLoader". Child 0 is the loading screen: it is
/// hidden once the home is up, and GameStarter shows it again while a run loads.
/// </summary>
public class UIPreloader : MonoBehaviour {
	/// <summary>
	/// True when the home was entered from a badge challenge run; the home then skips its daily
	/// checks and opens the badge page, whose closing clears this.
	/// </summary>
	public static bool isLastChallenge = false;

	// The game server's answer to the event list (null when none came), set on a socket thread.
	volatile bool eventListAnswered = false;
	GetActiveEventInfoListResult eventList;

	void Start () {
		IGameModeService gameModeService = ServiceFactory.SharedFactory.GetGameModeService();
		isLastChallenge = gameModeService.GetCurrentGameMode() == GameModeService.CHALLANGE_MODE;
		gameModeService.SetCurrentGameMode(GameModeService.UI_MODE);
		new EventServiceAsync().getActiveEventInfoList(result => { eventList = result; eventListAnswered = true; });
		StartCoroutine(ShowHome());
	}

	IEnumerator ShowHome () {
		// Waits one frame, so the page controllers have registered their observers in Start.
		yield return null;
		// The home's daily reminder reads the event list, which HomeControler keeps once the events'
		// pictures have come: the loading screen stays until then (or until the call or a picture fails).
		while (!eventListAnswered) yield return null;
		HomeControler home = FindObjectOfType<HomeControler>();
		if (home != null) home.GetActiveEventInfoList(eventList);
		while (home != null && eventList != null && ServiceFactory.SharedFactory.GetEventLocalService().GetAllEvents() == null && EventLocalService.netStat) yield return null;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HOME_ACTIVE_SHOW);
		if (isLastChallenge) {
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_SHOW);
		}
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
