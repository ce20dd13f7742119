/*
 * Tool contract keyed by TOOL_TYPE. Player.DeathRush uses GetToolDuration(TOOL_TYPE.DIE_RUSH) as
 * the rush length, counted against scaled frame time in seconds.
 */
using System.Collections.Generic;

public interface IToolService
{
	float GetToolDuration(TOOL_TYPE toolType);
	void UseMyseriousBox();
	int GetToolCount(TOOL_TYPE toolType);
	void AddToolCount(TOOL_TYPE toolType, int delta);
	MyseriousBox BuyMyseriousBox();
	MyseriousBox GetActiveMyseriousBox();
	IList<ToolInGame> GetAllToolsData();
	int GetToolLevel(TOOL_TYPE toolType);
	void BuyMyseriousBoxIndex(int myseriousIndex);
	void UpgradeLevel(TOOL_TYPE toolType);
}
