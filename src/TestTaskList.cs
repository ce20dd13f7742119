/*
 * Groups three lists of Task objects as daily, badge and main sets.
 */
using System.Collections;
using System.Collections.Generic;

public class TestTaskList
{
	public IList<Task>  DailyTasks;
	public IList<Task>  BadgeTasks;
	public IList<Task>  MainTasks;
}
