/*
 * Toggles pause on click: reads and flips the isPaues flag kept on the UIPause component of the
 * object named Button, shows or hides WindowAnchor, and posts PauseGame or ReturnGame through the
 * default notification center.
 */
using UnityEngine;

public class UIReturnGame : MonoBehaviour {
	
	private NotificationCenter pauseCenter;
	private GameObject window;
	private GameObject pauseButton;
	private UIPause pauseScript;
	bool isPaues=true;
	
	// Use this for initialization
	void Start () {
		
		pauseCenter = NotificationCenter.DefaultCenter;
		window = GameObject.Find("WindowAnchor");
		pauseButton = GameObject.Find("Button");
		// Both objects must be found here before any click, since OnClick uses window and
		// pauseScript.
		pauseScript = pauseButton.GetComponent<UIPause>();
		
	}
	
	// Update is called once per frame
	void Update () {
	
	
	
	}
	 void OnClick ()
	{
		if (false==pauseScript.isPaues)
		{
			PauseGame();
			pauseScript.isPaues = true;
			window.SetActive(true);
		}
		else if (true==pauseScript.isPaues)
		{
			ReturnGame();
			pauseScript.isPaues = false;
			window.SetActive(false);
		}
	}

	void PauseGame()
	{
		Debug.Log("PauseGame");

		pauseCenter.PostNotification(this, "PauseGame", null);
		
	}
	void ReturnGame()
	{
		Debug.Log("ReturnGame");
		pauseCenter.PostNotification(this, "ReturnGame", null);
		
	}
}
