/*
 * Opens the event ranking page for the event whose id is the GameObject's name. If the user has no
 * group for that event and no rank update has succeeded, it shows a message instead.
 */
using UnityEngine;
using System.Collections;

public class EventRankPanelbutton : MonoBehaviour {
	
	void Start () {
	}
	
	void Update () {
	}

    //点击排行榜弹出排行榜界面并显示出正确数据
    void OpenEventRankPanel()
    {
        //作为运行时的判断这里已写死eventid,重容器名字中取值
        int eventId = int.Parse(this.name);
		int userGroupId =ServiceFactory.SharedFactory.GetEventLocalService().GetUserGroupId(eventId,ServiceFactory.SharedFactory.GetUserService().GetUserId());
		bool updateSuccess=	ServiceFactory.SharedFactory.GetEventLocalService().GetUpdateEventRankDataSuccess(eventId);
		// Only blocks when both checks fail: a group id of 0 or more, or a successful update, is
		// enough to open the page.
		if(userGroupId<=-1&&!updateSuccess)
		{
            ConmonPop.passShowSimpleMessage(this,Vector3.zero,"必须要参加一次赛事才能查看排名哦",false);
			return;
		}
        Hashtable parameters = new Hashtable();
        parameters.Add(EventPageActiveController.EVENT_ID_KEY, eventId);
        parameters.Add(EventRankPanelActiveController.EVENT_RANK_PAGE_MODE_KEY, EventRankMode.NORMAL);
        parameters.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_RANK_PAGE);

        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, parameters);
    }
}
