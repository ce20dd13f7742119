/*
 * Adds up values per target type and passes them to the task service as integer KPI changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InGameStats : MonoBehaviour {

	private IDictionary<string, float> stats;

	void Awake() 
	{
		stats = new Dictionary<string, float>();
	}

	public void UpdateStats(string targetType, float delta) 
	{
		if (!stats.ContainsKey(targetType)) {
			stats[targetType] = 0.0f;
		}

		if (TaskService.TARGET_TYPE_GAME_METERS == targetType) {
			stats[targetType] += delta;
			// Meters add up in fractions; past 1 the whole part is reported and the fraction kept,
			// e.g. 2.7 reports 2 and leaves 0.7.
			if (stats[targetType] > 1.0f) {
				ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(targetType, (int)stats[targetType]);
				stats[targetType] -= (int)(stats[targetType]);
			}
		}
		else {
			ServiceFactory.SharedFactory.GetTaskService().OnKPIChanged(targetType, (int)delta);
		}
	}

	public void Resolve() 
	{
		ITaskService taskService = ServiceFactory.SharedFactory.GetTaskService();

		foreach (string key in stats.Keys) {
			// Sends the leftovers; entries for other types stay 0.
			taskService.OnKPIChanged(key, (int)stats[key]);
		}
	}
	
}
