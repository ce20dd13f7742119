/*
 * When PlayerNoumenon enters at guide index 1, step 2, this logs an error and returns. Otherwise
 * it posts hide-finger-page and, for index 14, also posts start-move-finger if a fresh read of the
 * index after that post is not -1.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using Object = UnityEngine.Object;

public class GameGuideSucceedInFly : MonoBehaviour
{
	
	// Use this for initialization
	void Start()
	{
		
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon") {
			int index = ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex ();
			int step = ServiceFactory.SharedFactory.GetGuideService ().GetGuideStep ();
			if (index == 1 && step == 2) {
				Debug.LogError ("返回");
				return;
			} else {
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_HIDE_GUIDE_FINGER_PAGE);
				if (index != -1) {
					if (index == 14) {
						if (ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex () != -1) {
							NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_START_MOVE_FINGER);
						}
					}
				}
			}
				
		}
	}
}
