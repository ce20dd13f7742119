/*
 * Toggles the settings panel by switching its first child on or off, after Start registers this
 * object for the panel show and hide notifications.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class SettingPanelActive : MonoBehaviour {

	private GameObject controlActive;

    // Use this for initialization
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SETTING_PANEL_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SETTING_PANEL_HIDE);
		// Needs at least one child, and Start must run before either toggle below or the cached
		// field is still null.
		controlActive = this.transform.GetChild (0).gameObject;
		
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SettingPanelShow(){
		controlActive.SetActive (true);
	}

	public void SettingPanelHide(){
		controlActive.SetActive (false);
	}
}
