/*
 * Shows and hides intro prompts kept as children of this object. On start it registers with the
 * notification center for the four direction notifications and the hide notification. Children 0
 * to 3 are the left, right, up and down prompts.
 */
using UnityEngine;

public class IntroPageController : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_INTRO_LEFT);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_INTRO_RIGHT);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_INTRO_UP);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.INGAME_INTRO_DOWN);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_INTRO_HIDE);
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	void ShowIntroLeft ()
	{
		transform.GetChild (0).gameObject.SetActive (true);
	}

	void ShowIntroRight ()
	{
		transform.GetChild (1).gameObject.SetActive (true);
	}

	void ShowIntroUp ()
	{
		transform.GetChild (2).gameObject.SetActive (true);
	}

	void ShowIntroDown ()
	{
		transform.GetChild (3).gameObject.SetActive (true);
	}

	void HideIntro ()
	{
		// Loops over every child, not only the first four, so any extra child is hidden as well.
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}
	}


}
