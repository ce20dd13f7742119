/*
 * Receives one friend mail. It parses the parent object's name as an int, removes that mail in the
 * service, posts a friend-list refresh and shows a success popup.
 */
using UnityEngine;

public class ReceiveFriendMail : MonoBehaviour {

	private IMailService mailService;
	// Use this for initialization
	void Start () {
		mailService = ServiceFactory.SharedFactory.GetMailService();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ReceiveMail(){
		int mailId = int.Parse(this.transform.parent.name);
		mailService.RemoveFriendMail(mailId);
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_REFRESH_FRIEND_MAIL_LIST);
		//设置领取成功后
		Vector3 temp = new Vector3(0,0,0);
		ConmonPop.passShowSimpleMessage(this,temp,"领取成功",true);
	}
}
