/*
 * Builds three DailyTask objects that share one fixed description; the field keeps only the last
 * one built.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyTaskService:IDailyTaskService
{
	private DailyTask dailyTask;

	public DailyTaskService()
	{}

	public IList<DailyTask> getDailyTask()
	{
		IList<DailyTask> dailyTasks = new List<DailyTask>();

		for (int i = 0; i < 3; i++) {

			dailyTask = new DailyTask();

			dailyTask.Desc = "喵星人来也，小鱼全部吃掉";

			dailyTasks.Add(dailyTask);
		}

		return dailyTasks;

	}

}
