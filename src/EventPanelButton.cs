/*
 * Handles a click on an event entry. It looks up the event whose id is this GameObject's name and
 * checks the badge level needed for bronze and silver events. It then either shows a popup message
 * or posts a navigation notification that opens the event detail page.
 */
using UnityEngine;
using System.Collections;

public class EventPanelButton : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void clickThis() {
		// Popups appear 20 units below this button's local y, with x and z set to zero.
		Vector3 currentPosition = new Vector3(0.0f, transform.localPosition.y - 20, 0);

		// The GameObject name must parse as an integer event id, because int.Parse throws
		// otherwise.
		EventInfo eventInfo = ServiceFactory.SharedFactory.GetEventLocalService().GetAssignEventInfo(int.Parse(name));
		EventStatus status = ServiceFactory.SharedFactory.GetEventLocalService().GetEventStatus(eventInfo);
		// Bronze events need at least a silver badge and silver events need platinum; any other
		// event type skips the badge check.
		if (eventInfo.eventType == (int)EventType.BRONZE_EVENT) {
			if (ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() >= (int)BadgeLevelType.SILVER) {
				PostNotification(status, eventInfo);
			} else {
				ConmonPop.passShowSimpleMessage(this, currentPosition, "获得白银徽章解锁", true);
			}
		}else if (eventInfo.eventType == (int)EventType.SILVER_EVENT) {
			if (ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() >= (int)BadgeLevelType.PLATINUM) {
				PostNotification(status, eventInfo);
			} else {
				ConmonPop.passShowSimpleMessage(this, currentPosition, "获得铂金徽章解锁", true);
			}
		} else {
			PostNotification(status, eventInfo);
		}

	}

	private void PostNotification(EventStatus status, EventInfo eventInfo) {
		Vector3 currentPosition = new Vector3(0.0f, transform.localPosition.y - 20, 0);
		// Each status that is not open only shows a message. Only the final else branch navigates.
		if (status == 0) {
			ConmonPop.passShowSimpleMessage(this, currentPosition, "未到活动赛开启时间", true);
		}else if (status == EventStatus.CLOSED) {
			ConmonPop.passShowSimpleMessage(this, currentPosition, "活动赛已经结束了", true);
		}else if (status == EventStatus.NOT_IN_WINDOW) {
			if (eventInfo.eventType == (int)EventType.BRONZE_EVENT) {
				ConmonPop.passShowSimpleMessage(this, currentPosition, "未到日常赛开启时间", true);
			} else if (eventInfo.eventType == 2) {
				ConmonPop.passShowSimpleMessage(this, currentPosition, "未到活动赛开启时间", true);
			}
		}else {
			// The hashtable carries the event id and the target page step for the listener of
			// UI_NAVIGATION_PAGE_SHOW.
			Hashtable hashtable = new Hashtable();
			hashtable.Add(EventPageActiveController.EVENT_ID_KEY, eventInfo.eventId);
			hashtable.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_DETAIL_PAGE);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, hashtable);
		}
	}

}
