/*
 * When PlayerNoumenon enters and the guide service reports a first alley visit with no active
 * index (-1), this sets index 13. It then posts hide-finger-page, posts start-move-finger while
 * the index is set, and shows the first child. In every other case the first child is hidden.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using Object = UnityEngine.Object;

public class GameGuideAlleyStarter : MonoBehaviour
{
	
	// Use this for initialization
	void Start()
	{
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon") {
			Debug.Log ("abcdefg" + ServiceFactory.SharedFactory.GetGuideService ().GetIsFirstAelly ());
			if (ServiceFactory.SharedFactory.GetGuideService ().GetIsFirstAelly () && ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex () == -1) {
				ServiceFactory.SharedFactory.GetGuideService ().SetGuideIndex (13);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_HIDE_GUIDE_FINGER_PAGE);
				if (ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex () != -1) {
					NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_START_MOVE_FINGER);
				}
				this.transform.GetChild (0).gameObject.SetActive (true);
				// Clearing the first-visit flag sends later entries to the else branch.
				ServiceFactory.SharedFactory.GetGuideService ().SetIsFirstAelly (false);
			} else {
				this.transform.GetChild (0).gameObject.SetActive (false);
			}
		}
	}
}
