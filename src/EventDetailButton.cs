/*
 * Relays three actions: start and return call the EventDetailActiveController on the parent
 * transform, and the multiplier detail action posts a show notification.
 */
using UnityEngine;


public class EventDetailButton: MonoBehaviour {

	private Transform playerCardInfo;
	void Start () {

	}

	private void StartEventGame() {
		transform.parent.GetComponent<EventDetailActiveController>().StartEventGame();
	}
		
	private void ScoreMultipleDetailShow() {
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_SCORE_MULTIPLE_DETAIL_SHOW);
	}

	private void ReturnToNormal() {
		transform.parent.GetComponent<EventDetailActiveController>().ReturnToNormal();
	}
}
