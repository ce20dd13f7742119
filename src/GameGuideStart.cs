/*
 * When the object named PlayerNoumenon enters this trigger, hides the guide finger page and,
 * unless the guide index is -1, advances the guide step and starts the finger moving.
 */
using UnityEngine;

public class GameGuideStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.name == "PlayerNoumenon")
		{

			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_HIDE_GUIDE_FINGER_PAGE);
                // An index of -1 skips both the step advance and the finger-move notification.
                if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex()!=-1)
                {
                    Debug.Log("开始游戏Guide OK");
                   ServiceFactory.SharedFactory.GetGuideService().SetGuideStepToNext();
                    NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
                }
			
		}
	}
}
