/*
 * When PlayerNoumenon enters, ends the alley guide: an index of 13, as the alley starter sets it,
 * is reset to -1, and other indexes are left alone.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using Object = UnityEngine.Object;

public class GameGuideSucceedInAlley : MonoBehaviour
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
			if (index == 13) {
				ServiceFactory.SharedFactory.GetGuideService ().SetGuideIndex (-1);
			}
		}
	}
}
