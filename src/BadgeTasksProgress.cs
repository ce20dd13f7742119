/*
 * Shows the progress of the player's current badge task as a percentage label, but only while the
 * game mode is GameModelEnum.BADGE_CHALLNGE. Start loads the task list for the player's badge
 * level once. On each GUI pass, OnGUI picks the first incomplete task and divides its progress
 * count by its target count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BadgeTasksProgress : MonoBehaviour
{
	private IList<Task> currentBadgeTasks;

	// Use this for initialization
	void Start ()
	{
		int badgeLevel = ServiceFactory.SharedFactory.GetBadgeService ().GetBadgeLevel ();
		currentBadgeTasks = ServiceFactory.SharedFactory.GetTaskService ().GetBadgeTasks (badgeLevel);
	}
	// Update is called once per frame
	void Update ()
	{	
		
	}

	void OnGUI ()
	{
		int gameMode=ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode();
		if(gameMode==(int)GameModelEnum.BADGE_CHALLNGE)
		{
			int indexOfCurrentTask=0;

			// Tasks are scanned in list order. If every task is complete, the index stays 0 and
			// the first task's progress is shown.
			for (int i = 0; i < currentBadgeTasks.Count; i++) {
				if (!ServiceFactory.SharedFactory.GetTaskService ().GetTaskIsComplete (currentBadgeTasks [i].id)) {
					indexOfCurrentTask = i;
					break;
				}
			}
			int currentCount = ServiceFactory.SharedFactory.GetTaskService ().GetTaskProgressCurrentCount (currentBadgeTasks [indexOfCurrentTask].id);
			int targetCount = currentBadgeTasks [indexOfCurrentTask].targetCount;

			// Multiplying by 1.0f forces float division: 3 of 4 gives 0.75, and the label shows
			// 75%.
			float currentProgress = (currentCount * 1.0f) / targetCount;

			GUI.Label (new Rect (275, 20, 200, 50), currentProgress * 100 + "%");

		}


	}
}
