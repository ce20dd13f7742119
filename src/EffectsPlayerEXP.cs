/*
 * Subscribes to the experience-refresh effect notification and shows or hides the first child
 * object.
 */
using UnityEngine;


public class EffectsPlayerEXP : MonoBehaviour {

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_EFFECT_REFRESH_EXP);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void EffectsRefreshExp()
	{
		// Toggles the child, so two calls in a row restore its original state.
		if (transform.GetChild(0).gameObject.activeSelf)
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
		else{
			transform.GetChild(0).gameObject.SetActive(true);
		}
	}



}
