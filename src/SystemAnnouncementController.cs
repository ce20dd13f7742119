/*
 * Shows and hides an announcement panel, which is child 0 of this object, after registering in
 * Start for the announcement-show notification.
 */
using UnityEngine;

public class SystemAnnouncementController : MonoBehaviour {
	public static string ANNOUNCE_TEXT_KEY = "ANNOUNCE_TEXT_KEY";
	private GameObject announcementController;
	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_SYSTEM_ANNOUNCEMENT_SHOW);
		announcementController = this.transform.GetChild(0).gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SystemAnnouncementHide(){
		announcementController.SetActive(false);
	}
	
	public void SystemAnnouncementShow(Notification notif){
		announcementController.SetActive(true);
		// The text is taken from the notification data under ANNOUNCE_TEXT_KEY and written to the
		// label at child 1 of the panel's child 1.
		announcementController.transform.GetChild(1).GetChild(1).GetComponent<UILabel>().text = notif.data[ANNOUNCE_TEXT_KEY].ToString();
		
	}
}
