/*
 * Shows how many of one tool the user owns. The tool is picked from the grandparent object's name
 * (t000 to t003, otherwise SHIELD), and the count comes from the tool service.
 */
using UnityEngine;

public class UITotalTool : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//不用实例化的对象在加载管理时会找不到人家地址报错,Prefanb预计面板
		if(transform.parent.parent.parent.name == "Prefanb")
		{
			// Copies under the Prefanb panel neither register nor fill their label.
			return;
		}else{
			NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_TOOL_COUNT, null);
			RefreshToolCount();		
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RefreshToolCount()
	{
		string gameObjectName = transform.parent.parent.gameObject.name;
		TOOL_TYPE toolPath = TOOL_TYPE.SHIELD;
		if(gameObjectName == "t000")
		{
			toolPath = TOOL_TYPE.MYSTERIOUS_BOX;
		}else if(gameObjectName == "t001")
		{
			toolPath = TOOL_TYPE.DIE_RUSH;
		}else if(gameObjectName == "t002")
		{
			toolPath = TOOL_TYPE.SCORE_MULTIPLIER_UP;
		}else if(gameObjectName == "t003")
		{
			toolPath = TOOL_TYPE.LIFE_RELAY;
		}
		int toolCount = ServiceFactory.SharedFactory.GetToolService().GetToolCount(toolPath);
		gameObject.GetComponent<UILabel>().text = string.Empty+toolCount;
	}
}
