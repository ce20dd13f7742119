/*
 * Fills the challenge-ball icons of the active badge task row when a UI_SHOW_CHALLANGE_BALL
 * notification arrives. The handler reads a task id and a new-flag from the notification's data
 * table and asks the ball service for that task's balls. It then sets each icon's alpha to the
 * ball's percentage and uses the sum to set or hide a label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActiveBadgeTaskController : MonoBehaviour {

	private IChallangeBallService challangeBallService;
	private GameObject challangeList; 
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SHOW_CHALLANGE_BALL);
		challangeBallService = ServiceFactory.SharedFactory.GetChallangeBallService();
		// This child path must match the ActiveBadgeTaskRow hierarchy, where BadgePageController
		// places exactly two balls.
		challangeList = transform.GetChild(0).GetChild(3).GetChild(1).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowChallangeBall(Notification notif)
	{
		float num = 0;
		int taskId = (int)notif.data[BadgePageController.FIRST_UNCOMPLETE_TASK_ID_KEY];
		bool isNew = (bool)notif.data[BadgePageController.BADGE_TASK_IS_NEW_KEY];
		IList<ChallangeBall> balls = challangeBallService.GetChallangeBalls(taskId, isNew);
		for(int i = 0; i < balls.Count; i++)
		{
			// The service must return no more balls than this list has children, or GetChild
			// throws.
			GameObject child = (GameObject)challangeList.transform.GetChild(i).gameObject;
			child.transform.GetChild(2).GetComponent<IconCutOffBlendModifier>().alpha = balls[i].percentage;
			num += balls[i].percentage;
		}
		if(num < 1)
		{
			// For percentages 0.5 and 0.25, the sum is 0.75 and the label shows (1 - 0.75) * 60 =
			// 15.
			transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<UILabel>().text = ((1-num) * 60).ToString("f0");
			transform.GetChild(0).GetChild(3).GetChild(0).gameObject.SetActive(true);
			transform.GetChild(0).GetChild(3).GetChild(3).gameObject.SetActive(true);
		}
		else if (num >= 0 && num < 2)
		{
			// A sum of 1.5 shows (1 - 0.5) * 60 = 30.
			transform.GetChild(0).GetChild(3).GetChild(0).GetComponent<UILabel>().text = ((1-(num - 1)) * 60).ToString("f0");
			transform.GetChild(0).GetChild(3).GetChild(0).gameObject.SetActive(true);
			transform.GetChild(0).GetChild(3).GetChild(3).gameObject.SetActive(true);
		}
		else if(num >= 2)
		{
			transform.GetChild(0).GetChild(3).GetChild(0).gameObject.SetActive(false);
			transform.GetChild(0).GetChild(3).GetChild(3).gameObject.SetActive(false);
		}
	}
}
