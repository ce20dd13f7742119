/*
 * Starts flight mode when the object named PlayerNoumenon enters this trigger, then hides the
 * trigger until the pool resets it.
 */
using UnityEngine;

public class Flightstarter : PoolObjectBehavior
{
	void OnTriggerEnter (Collider other)
	{
		GameObject otherGameObject = other.gameObject;

		if (otherGameObject.name == "PlayerNoumenon") {
			// The guide jumps to step 14 only on the first flight, and only when no guide step is
			// active (index -1).
			if (ServiceFactory.SharedFactory.GetGuideService ().GetIsFirstFly () && ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex () == -1) {
				ServiceFactory.SharedFactory.GetGuideService ().SetGuideIndex (14);
			}
			NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.STATUS_FLIGHT_STATRTER);
			gameObject.SetActive (false);
			
			Player.sharedPlayer().GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_STAR_FLIGHT_MODE, 1);
		} 
	}
	
	public override void Reset (Transform bornTransform, Transform localTransform)
	{
		Debug.Log("abcabcabcabc");
		// While any guide step is running, a reused trigger stays hidden.
		if (ServiceFactory.SharedFactory.GetGuideService ().GetGuideIndex () != -1)
		{
			gameObject.SetActive (false);
		}
	}
}
