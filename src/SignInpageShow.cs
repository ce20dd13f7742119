using UnityEngine;

public class SignInpageShow : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ClickThis()
    {
        // The page is shown before the side panel is hidden.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIGN_IN_PAGE_SHOW);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_PANEL_HIDE);
    }
}
