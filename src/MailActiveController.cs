/*
 * Drives a mail panel with a friend tab and a system tab. Start registers for the show, hide and
 * list-refresh notifications, then caches the panel and its parts by child index, so the prefab's
 * child order must match those indices. Showing the panel rebuilds both lists from the mail
 * service, then selects the friend tab, or the system tab when there are no friend mails. Each
 * rebuild destroys the old rows and creates one prefab row per mail, stacked downward. The
 * receive-all handlers update the service and then rebuild the list they changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailActiveController : MonoBehaviour {

	private IMailService mailService;
	/// <summary>
	/// Local position of the top row; both rebuilds reset it to (0, 269, 0) before they place any
	/// rows.
	/// </summary>
	private Vector3 initialPosition;
	private GameObject mailPageController;
	private GameObject friendMailList;
	private GameObject systemMailList;

	private GameObject friendMailButton;
	private GameObject systemMailButton;

	private GameObject friendMailReceiver;
	private GameObject systemMailReceiver;
	/// <summary>
	/// Vertical spacing between rows: row i sits at y = 269 - 86 * i, so row 2 sits at 97.
	/// </summary>
	private float IntervalY1 = 86;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_MAIL_ACTIVE_SHOW);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_MAIL_ACTIVE_HIDE);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_FRIEND_MAIL_LIST);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_REFRESH_SYSTEM_MAIL_LIST);
		mailService = ServiceFactory.SharedFactory.GetMailService();
		// Child 0 is the panel. Inside it, 0 and 1 are the lists, 2 and 3 are the tab buttons, and
		// 5 and 6 are the receiver objects; child 4 is not cached.
		mailPageController = this.transform.GetChild(0).gameObject;
		friendMailList = mailPageController.transform.GetChild(0).gameObject;
		systemMailList = mailPageController.transform.GetChild(1).gameObject;

		friendMailButton = mailPageController.transform.GetChild(2).gameObject;
		systemMailButton = mailPageController.transform.GetChild(3).gameObject;
	
		friendMailReceiver = mailPageController.transform.GetChild(5).gameObject;
		systemMailReceiver = mailPageController.transform.GetChild(6).gameObject;
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void MailPanelShow(){
		mailPageController.SetActive(true);
		RefreshFriendMails();
		RefreshSystemMails();
		friendMailsShow();
		// The service is queried again after the rebuild. If it returns no friend mails, the
		// system tab replaces the friend tab that was just selected.
		if (mailService.GetFriendMails().Count == 0) {
						systemMailsShow ();
				}
	}
	public void MailPanelHide(){
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_BUTTON_REFRESH);
		mailPageController.SetActive(false);

	}
	private void RefreshFriendMails(){
		IList<FriendMail> mails = mailService.GetFriendMails();
		// Child 2 of the tab button is a badge that shows how many friend mails there are; it is
		// hidden when there are none.
		if(mails.Count > 0){
			friendMailButton.transform.GetChild(2).gameObject.SetActive(true);
			friendMailButton.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = mails.Count.ToString();
		}else{
			friendMailButton.transform.GetChild(2).gameObject.SetActive(false);
		}
		initialPosition = new Vector3(0, 269, 0);
		if(friendMailList == null){
			Debug.LogError("miao");
		}
		// Destroy takes effect only at the end of the frame, so childCount stays fixed through
		// this loop and every old row gets marked. The new rows are added afterward.
		for(int i =0 ; i < friendMailList.transform.childCount ; i++){
			Destroy(friendMailList.transform.GetChild(i).gameObject);
		}
		for(int i =0;i<mails.Count;i++){
			GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("UI/Mail/FriendMail"));
			// Each row is named by its position in the list. ReceiveFriendMail parses its parent's
			// name and passes that value to RemoveFriendMail.
			go.name = i.ToString();
			go.transform.parent = friendMailList.transform;
			go.transform.localPosition = new Vector3(initialPosition.x, initialPosition.y-i*IntervalY1,initialPosition.z);
			go.transform.localScale = Vector3.one;
			go.transform.GetChild(0).GetComponent<UILabel>().text = mails[i].name;
			go.transform.GetChild(2).GetComponent<UILabel>().text = mails[i].description;
			
			// Gift types t008, t009 and t010 select the coin, diamond and water icons; any other
			// type keeps the prefab's sprite.
			if (mails[i].giftType == "t008") {
				go.transform.GetChild(3).GetComponent<UISprite>().spriteName = "haoyouyoujian_doublecoin";
			} else if (mails[i].giftType == "t009") {
				go.transform.GetChild(3).GetComponent<UISprite>().spriteName = "haoyouyoujian_doublediamond";
			} else if (mails[i].giftType == "t010") {
				go.transform.GetChild(3).GetComponent<UISprite>().spriteName = "haoyouyoujian_doublewater";
			} 
			// A giftCount of 5 shows as "x5".
			go.transform.GetChild(4).GetComponent<UILabel>().text = "x" + mails[i].giftCount.ToString();
			
		}
	}
	
	private void RefreshSystemMails(){
		IList<SystemMail> mails = mailService.GetSystemMails();
		int notReadCount = 0;
		notReadCount = mailService.GetSystemMailNotReadCount();

		// This badge shows the service's unread count, not the length of the list as the friend
		// tab does.
		if(notReadCount > 0){
			systemMailButton.transform.GetChild(2).gameObject.SetActive(true);
			systemMailButton.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = notReadCount.ToString();
		}else{
			systemMailButton.transform.GetChild(2).gameObject.SetActive(false);
		}
		initialPosition = new Vector3(0, 269, 0);
		if(systemMailList == null){
			Debug.LogError("miao");
		}
		for(int i =0 ; i < systemMailList.transform.childCount ; i++){
			Destroy(systemMailList.transform.GetChild(i).gameObject);
		}
		for(int i =0;i<mails.Count;i++){
			GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("UI/Mail/SystemMail"));
			// System rows are named by mail id. ReceiveSystemMail parses its object's name to look
			// the mail up.
			go.name = mails[i].id.ToString();
			go.transform.parent = systemMailList.transform;
			go.transform.localPosition = new Vector3(initialPosition.x, initialPosition.y-i*IntervalY1,initialPosition.z);
			go.transform.localScale = Vector3.one;
			go.transform.GetChild(0).GetComponent<UILabel>().text = mails[i].name;
			go.transform.GetChild(2).GetComponent<UILabel>().text = mails[i].description;
			// Notification mails hide the gift group (child 3). Other mails fill its icon (child
			// 0) and its count (child 1) the same way friend rows do.
			if(mails[i].isNotification == true){
				go.transform.GetChild(3).gameObject.SetActive(false);
			}else{
				go.transform.GetChild(3).gameObject.SetActive(true);
				if (mails[i].giftType == "t008") {
					go.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "haoyouyoujian_doublecoin";
				} else if (mails[i].giftType == "t009") {
					go.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "haoyouyoujian_doublediamond";
				} else if (mails[i].giftType == "t010") {
					go.transform.GetChild(3).GetChild(0).GetComponent<UISprite>().spriteName = "haoyouyoujian_doublewater";
				} 
				go.transform.GetChild(3).GetChild(1).GetComponent<UILabel>().text = "x" + mails[i].giftCount.ToString();
			}
		}
	}
	
	//**************************按键功能区********************************
	public void friendMailsShow(){
		friendMailList.SetActive(true);
		systemMailList.SetActive(false);
		
		friendMailReceiver.SetActive(true);
		systemMailReceiver.SetActive(false);
		
		// Child 0 of a tab button is active on the selected tab and child 1 on the other tab;
		// systemMailsShow sets the reverse.
		friendMailButton.transform.GetChild(0).gameObject.SetActive(true);
		friendMailButton.transform.GetChild(1).gameObject.SetActive(false);
		systemMailButton.transform.GetChild(0).gameObject.SetActive(false);
		systemMailButton.transform.GetChild(1).gameObject.SetActive(true);
		
	}
	public void systemMailsShow(){
		friendMailList.SetActive(false);
		systemMailList.SetActive(true);
		
		friendMailReceiver.SetActive(false);
		systemMailReceiver.SetActive(true);
		
		friendMailButton.transform.GetChild(0).gameObject.SetActive(false);
		friendMailButton.transform.GetChild(1).gameObject.SetActive(true);
		systemMailButton.transform.GetChild(0).gameObject.SetActive(true);
		systemMailButton.transform.GetChild(1).gameObject.SetActive(false);
		
	}

	public void ReceiveAllFriendMail(){
		IList<FriendMail> mails = mailService.GetFriendMails();
		// With no friend mails, only the already-received message appears. Otherwise the mails are
		// removed in the service and the list is rebuilt before the success popup.
		if(mails.Count > 0){
			mailService.RemoveAllFriendMail();
			RefreshFriendMails();
			Vector3 temp = new Vector3(0,0,0);
			ConmonPop.passShowSimpleMessage(this,temp,"领取成功",true);
		}
		else{
			Vector3 temp = new Vector3(0,0,0);
			ConmonPop.passShowSimpleMessage(this,temp,"邮件已全部领取",true);
		}
	}

	public void ReceiveAllSystemMail(){
		IList<SystemMail> mails = mailService.GetSystemMails();
		// flag stays true only when every system mail is a notification, or when the list is
		// empty. A single gift mail is enough to call ReceiveAllSystemMail.
		bool flag = true;
		for(int i =0;i<mails.Count;i++){
						if (!mails[i].isNotification) {
								flag = false;
						}
				}
		if(flag == true){
			Vector3 temp = new Vector3(0,0,0);
			ConmonPop.passShowSimpleMessage(this,temp,"邮件已全部领取",true);
		}else{
			mailService.ReceiveAllSystemMail();
			RefreshSystemMails();
			Vector3 temp = new Vector3(0,0,0);
			ConmonPop.passShowSimpleMessage(this,temp,"领取成功",true);
		}
	}
}
