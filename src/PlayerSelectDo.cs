/*
 * On click, parses the parent object's name as an index, passes it to
 * PlayerSelectUI.SelectFromIndex on RolePanelContainer's first child, then posts a player-list
 * refresh.
 */
using UnityEngine;

public class PlayerSelectDo : MonoBehaviour {

	GameObject rolePanel;
	PlayerSelectUI playerSelectUIScript;

	void Start () {
		rolePanel = GameObject.Find("RolePanelContainer");
		playerSelectUIScript = rolePanel.transform.GetChild(0).GetComponent<PlayerSelectUI>();
	}
	
	void Update () {
		
	}
	void OnClick()
	{
		string str = transform.parent.name;
		int catIndex = int.Parse(str);
		Debug.Log("难道用了这个脚本？？？？？？？");
		playerSelectUIScript.SelectFromIndex(catIndex);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_PLAYER_LIST,null);
	}
}
