/*
 * Handles one system mail whose id is this object's name. A notification mail opens the
 * announcement with its text and is marked read. Any other mail is received through the service
 * and shows a success popup. Both paths post a system-list refresh.
 */
using UnityEngine;
using System.Collections;

public class ReceiveSystemMail : MonoBehaviour {
	
	private IMailService mailService;
	// Use this for initialization
	void Start () {
		mailService = ServiceFactory.SharedFactory.GetMailService();
	}
	
	// Update is called once per frame
	void Update () {

	}
	public void ReceiveMail(){
		int mailId = int.Parse(this.transform.name);
		SystemMail mail = mailService.GetSystemMail(mailId);
		Debug.Log(mail == null);

		if(mail.isNotification == true){
			Hashtable data = new Hashtable();
			// SystemAnnouncementController reads the text back using this same key.
			data.Add(SystemAnnouncementController.ANNOUNCE_TEXT_KEY, mail.text);
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_SYSTEM_ANNOUNCEMENT_SHOW,data);
			mailService.SetNotificationMailIsRead(mailId);
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_SYSTEM_MAIL_LIST);
		}else{
			Debug.Log("进了这里喵？");
			
			mailService.ReceiveSystemMail(mail);
			NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_SYSTEM_MAIL_LIST);
			Vector3 temp = new Vector3(0,0,0);
			ConmonPop.passShowSimpleMessage(this,temp,"领取成功",true);
		}
	}
}
