/*
 * Registers for the pause page show and hide notifications. The two handlers turn the first child
 * panel on or off.
 */
using UnityEngine;

public class PausePageController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_PAUSE_PAGE_SHOW);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_PAUSE_PAGE_HIDE);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void PausePageShow()
	{
		transform.GetChild(0).gameObject.SetActive(true);
	}
	
	private void PausePageHide()
	{
		transform.GetChild(0).gameObject.SetActive(false);
	}
}
