using UnityEngine;

public class SettingClose : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// NGUI calls this on click; ClickThis sends the same hide for event-driven buttons.
    /// </summary>
    void OnClick()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SETTING_PANEL_HIDE);
    }
    public void ClickThis()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SETTING_PANEL_HIDE);
    }
}
