/*
 * Task contract covering badge, main, daily and event milestone tasks, with per-id progress
 * counts, completion and reward flags.
 */
using System.Collections.Generic;

public interface ITaskService
{
	IList<Task> GetBadgeTasks(int badgeLevel);
	bool GetTaskIsComplete(int id);
	/// <summary>
	/// Active tasks are added and removed as id lists. Skill tasks take a List&lt;int&gt;, while
	/// the others take IList&lt;int&gt;.
	/// </summary>
	void AddActiveTask(IList<int> AddTasksIdList);
	void AddSkillActiveTask(List<int> skilltasksid);
	void ReduceUnactiveTask(IList<int> ReduceTasksIdList);
	int GetTaskProgressCurrentCount(int id);
	void OnKPIChanged(string targetType, int amount);
	void ReduceEventMilestoneTask();
	void AddEventMilestoneTask(Task addTask);
	bool GetTaskIsGetReward(int id);
	void SetTaskIsGetReward(int id, bool boolnumber);
	void ResetDisposableTasks();
	Task GetMainTasks();
	void SetTaskProgressCurrentCount(int id, int count);
	void SetTaskIsComplete(int id, bool boolnumber);
	bool GetDailyTaskTipMessage();
	IList<Task> GetTodayDailyTasks();
	bool GetCanRefreshDailyTasks();
	int GetDailyTaskRefreshCount();
	void RefreshDailyTasks();
	void SetMainTasksStep(int detal);
	int GetMainTasksStep();
	Task GetAssignTask(int id);
}
