using UnityEngine;

public class TaskPageButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sits on the task page container, so the parent must carry the TaskPageController.
	/// </summary>
	void MainTaskShow()
	{
		transform.parent.GetComponent<TaskPageController>().MainTaskShow();
	}

	void dailyTaskShow()
	{
		transform.parent.GetComponent<TaskPageController>().dailyTaskShow();
	}

	void GetMainTaskReward()
	{
		transform.parent.GetComponent<TaskPageController>().GetMainTaskReward();
	}

	void GotoTaskPageButton()
	{
		transform.parent.GetComponent<TaskPageController>().GotoTaskPageButton();
	}

	void RepickDailyTasks()
	{
		transform.parent.GetComponent<TaskPageController>().RepickDailyTasks();
	}

	void TaskPanelHide()
	{
		transform.parent.GetComponent<TaskPageController>().TaskPanelHide();
	}
}
