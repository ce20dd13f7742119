using UnityEngine;

public class SettingShow : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ClickThis()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SETTING_PANEL_SHOW);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_PANEL_HIDE);
        // Opening the settings panel also empties the shared cheats list.
        GeneralControler.cheatsList.Clear();
    }
}
