/*
 * Builds and tears down the event hall page in response to navigation notifications, and fills its
 * list with one row per visible event. Start subscribes to the show and hide notifications and
 * caches the user-info and event services. The show handler replaces whatever sits under this
 * transform with a fresh container prefab and caches the container and its list through
 * InitializeData. When EventLocalService.isNormalDetailPage is set, it then rebuilds the rows in
 * RefreshEventList. The eventController and eventList fields are shared state written by
 * InitializeData, so RefreshEventList must run after it. The show handler can also start a guide
 * step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EventPageActiveController : MonoBehaviour
{

	public static string EVENT_ID_KEY = "EVENT_ID_KEY";
    private IUserInfoService userInfoService;
    private IEventLocalService eventLocalService;
    /// <summary>
    /// Row anchor, reset to (0, 200, 0) on every refresh; each row's slot is computed from it.
    /// </summary>
    private Vector3 initialPosition;
    private GameObject eventController;
    private GameObject eventList;
    /// <summary>
    /// Vertical spacing in local units between row slots: the weekly row sits one interval below
    /// the daily row, and activity rows start two intervals below it.
    /// </summary>
    private float eventIntervalY = 202;
	
	// Use this for initialization
	private void Start () 
    {
        // Services are fetched in Start as well, and RefreshEventList depends on them, so the page
        // relies on Start having run before a show arrives.
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW+NavigationStep.EVENT_PAGE);
        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.EVENT_PAGE);
        this.userInfoService = ServiceFactory.SharedFactory.GetUserInfoService();
        this.eventLocalService = ServiceFactory.SharedFactory.GetEventLocalService();
	}

    
    /// <summary>
    /// Caches the container's first child as eventController and that child's first child as
    /// eventList. It depends on the new container being child 0 of this transform, which the
    /// DetachChildren call in the show handler ensures. The badge particle is added under the
    /// controller's fourth child only when no child of that name exists, so repeated calls do not
    /// stack copies.
    /// </summary>
    private void InitializeData()
    {
        this.eventController = transform.GetChild(0).gameObject;
        if (eventController.transform.GetChild(3).FindChild("saishihuizhang") == null)
        {
            GameObject badges = (GameObject)GameObject.Instantiate(Resources.Load("particles/saishihuizhang"));
            badges.name = "saishihuizhang";
            badges.transform.parent = eventController.transform.GetChild(3).transform;
            badges.transform.localScale = Vector3.one;
            badges.transform.localPosition = new Vector3(1.520716f, 228.327f, -140.0099f);
        }
        
        this.eventList = eventController.transform.GetChild(0).gameObject;
    }

    /// <summary>
    /// 显示活动大厅主页面
    /// </summary>
    public void UiNavigationShowEVENT_PAGE()
    {
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
            // Destroy only takes effect at the end of the frame, so the old pages would otherwise
            // still be children. Detaching them makes the container instantiated below become
            // child 0, which InitializeData reads.
            transform.DetachChildren();
        }

        // This local shadows the field of the same name; the field itself is assigned in
        // InitializeData.
        GameObject eventController = GameObject.Instantiate(Resources.Load("PagePrefab/EventPageContainer")) as GameObject;
        eventController.transform.parent = transform;
        eventController.transform.localPosition = Vector3.zero;
        eventController.transform.localScale = Vector3.one;
        
        InitializeData();
        // Without this flag, the rows are not rebuilt and the list keeps whatever the prefab
        // contains.
        if(EventLocalService.isNormalDetailPage)
        RefreshEventList();
        

		// The guide step starts only when no guide is running (index -1), the event-market
		// first-visit flag is still set, the first-event flag is not, and the mode is not HotPlay.
		// Clearing the first-visit flag below keeps a later show from repeating it unless the flag
		// is set again.
		if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1
            && ServiceFactory.SharedFactory.GetGuideService().GetIsFirstEventMarket()
			&& !ServiceFactory.SharedFactory.GetGuideService().GetIsFirstEvent()
            && ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() != GameMode.HotPlay)
		{
			ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(17);
            ServiceFactory.SharedFactory.GetGuideService().SetIsFirstEventMarket(false);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
		}
    }

    /// <summary>
    /// 隐藏活动大厅页面
    /// </summary>
    public void UiNavigationHideEVENT_PAGE()
    {
        // Removes only child 0; the show handler leaves exactly one container there.
        Destroy(transform.GetChild(0).gameObject);
    }

    /// <summary>
    /// 刷新活动列表
    /// </summary>
    private void RefreshEventList()
    {

        int coinsCount = userInfoService.GetEventCoinCount();
        // The "#,0" format groups thousands, e.g. 1234567 becomes "1,234,567" with a
        // comma-separator culture, and 0 stays "0".
        eventController.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = string.Format("{0:#,0}", coinsCount);

        // Old rows are destroyed at the end of the frame while new rows are parented right away,
        // so both briefly coexist under eventList.
        for (int i = 0; i < eventList.transform.childCount; i++)
        {
            Destroy(eventList.transform.GetChild(i).gameObject);
        }

        IList<EventInfo> allEvents = eventLocalService.GetAllEvents();
        Debug.Log((allEvents == null) + "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
        initialPosition = new Vector3(0, 200f, 0);
        int activeEvents = 0;
        //对时区的调整
        bool timeChange = eventLocalService.DateChange(EventLocalService.EVENT_LIMIT_DATE_CHANGE_PREFIX);
        IList<EventInfo> dailyEventList = new List<EventInfo>();
        IList<EventInfo> otherEventList = new List<EventInfo>();
        // eventType 0 marks a daily event; every other type, not just 1 and 2, goes into the other
        // list.
        for (int i = 0; i < allEvents.Count; i++)
        {
            if (allEvents[i].eventType == 0)
            {
                dailyEventList.Add(allEvents[i]);
            }
            else 
            {
                otherEventList.Add(allEvents[i]);
            }
        }

        //确保只有一项每日赛
        EventInfo info = null;
        EventInfo todayDailyEvent = null;
        // With zero or one daily events, no status is checked: info becomes the single event or
        // stays null.
        if (dailyEventList.Count < 2)
        {
            Debug.LogError("todayDailyEvent  ..... ");
            if (dailyEventList.Count > 0)
                info = dailyEventList[0];
        }
        else
        {
            Debug.Log("daily event count " + dailyEventList.Count);

            // With two or more, the OPEN event with the earliest startDate wins; e.g. open events
            // starting on day 3 and day 5 pick day 3. The strict comparison keeps the first one
            // found on a tie.
            for (int i = 0; i < dailyEventList.Count; i++)
            {
                Debug.LogError("daily event i " + i + " " + dailyEventList[i].name + " " + dailyEventList[i].startDate + " " + eventLocalService.GetEventStatus(dailyEventList[i]));
                if (eventLocalService.GetEventStatus(dailyEventList[i]) == EventStatus.OPEN)
                {
                    if (todayDailyEvent == null || dailyEventList[i].startDate < todayDailyEvent.startDate)
                    {
                        todayDailyEvent = dailyEventList[i];
                    }
                }
            }
            if (todayDailyEvent == null)
            {
                for (int i = 0; i < dailyEventList.Count; i++)
                {
                    if (eventLocalService.GetEventStatus(dailyEventList[i]) == EventStatus.OPEN)
                    {
                        if (todayDailyEvent == null || dailyEventList[i].startDate < todayDailyEvent.startDate)
                        {
                            todayDailyEvent = dailyEventList[i];
                        }
                    }
                }
                // Otherwise the CLOSED event with the latest endDate is chosen, e.g. closed events
                // ending on day 2 and day 4 pick day 4. If none is closed either, the first daily
                // event is used, so todayDailyEvent is never null after this branch.
                if (todayDailyEvent == null)
                {
                    for (int i = 0; i < dailyEventList.Count; i++)
                    {
                        if (eventLocalService.GetEventStatus(dailyEventList[i]) == EventStatus.CLOSED)
                        {
                            if (todayDailyEvent == null || dailyEventList[i].endDate > todayDailyEvent.endDate)
                            {
                                todayDailyEvent = dailyEventList[i];
                            }
                        }
                    }
                }
                if (todayDailyEvent == null)
                {
                    todayDailyEvent = dailyEventList[0];
                }
            }
        }
        // At most one daily event is appended, after the weekly and activity events. Order in the
        // list doesn't affect layout, because each row's position comes from its eventType.
        if (info == null)
        {
            // info is null here either because there were no daily events or because two or more
            // were scanned; todayDailyEvent is null only in the first case.
            info = todayDailyEvent;
            if (info != null)
                otherEventList.Add(info);
        }
        else
        {
            otherEventList.Add(info);
        }

        for (int i = 0; i < otherEventList.Count; i++)
        {
            // Type 2 events are hidden until the badge level reaches 2. The skip happens before
            // activeEvents is incremented, so hidden events leave no gap in the layout.
            if (ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() < 2 && otherEventList[i].eventType == 2)
            {
               
                continue;
            }
            GameObject myEvent = (GameObject)GameObject.Instantiate(Resources.Load("UI/Event/EventPanel"));
            ///navigationItem  用来存储eventid
            myEvent.transform.GetChild(10).gameObject.name = otherEventList[i].eventId.ToString();
            myEvent.transform.parent = this.eventList.transform;
            myEvent.transform.localScale = Vector3.one;

            // With y = 200 and an interval of 202, the daily row sits at 200 and the weekly row at
            // -2. The first activity row lands at -204 and the second at -406. Every type other
            // than 0 and 1 takes an activity slot.
            if (otherEventList[i].eventType == 0)
            {
                myEvent.transform.localPosition = new Vector3(initialPosition.x, initialPosition.y, initialPosition.z);
                myEvent.transform.GetChild(2).GetComponent<UILabel>().text = "日常赛";
                myEvent.name = "MyDailyEvent";
            }
            else if(otherEventList[i].eventType == 1)
            {
                myEvent.transform.localPosition = new Vector3(initialPosition.x, initialPosition.y - eventIntervalY, initialPosition.z);
                myEvent.transform.GetChild(2).GetComponent<UILabel>().text = "周赛";
            }
            else {
                myEvent.transform.localPosition = new Vector3(initialPosition.x, 
                                                              initialPosition.y - 2 * eventIntervalY - activeEvents * eventIntervalY,
                                                              initialPosition.z);
                activeEvents++;
                myEvent.transform.GetChild(2).GetComponent<UILabel>().text = "活动赛";
            }
            // Status is queried per row, independently of the status used to pick the daily event.
            EventStatus status = eventLocalService.GetEventStatus(otherEventList[i]);
            switch (status)
            {
            case EventStatus.OPEN:
                    ///status = open
                    myEvent.transform.GetChild(6).gameObject.SetActive(true);
                    break;
                case EventStatus.CLOSED:
                    //status = close
                    myEvent.transform.GetChild(6).gameObject.SetActive(true);
                    myEvent.transform.GetChild(8).gameObject.SetActive(true);
                    break;
                case EventStatus.NOT_IN_WINDOW:
                    //status = not in window
                    myEvent.transform.GetChild(4).gameObject.SetActive(true);
                    // The "d2" format pads to two digits, e.g. 9 becomes "09" and 30 stays "30".
                    myEvent.transform.GetChild(4).GetChild(0).GetComponent<UILabel>().text = otherEventList[i].dailyStartTimeHhour.ToString("d2");
                    myEvent.transform.GetChild(4).GetChild(1).GetComponent<UILabel>().text = otherEventList[i].dailyStartTimeMinute.ToString("d2");
                    myEvent.transform.GetChild(4).GetChild(2).GetComponent<UILabel>().text = otherEventList[i].dailyEndTimeHour.ToString("d2");
                    myEvent.transform.GetChild(4).GetChild(3).GetComponent<UILabel>().text = otherEventList[i].dailyEndTimeMinute.ToString("d2");
                    break;
                default:
                    // status = unlimited
                    myEvent.transform.GetChild(5).gameObject.SetActive(true);

                    // Shows the count returned by GetEventLimitCount against the event's
                    // limitCount, e.g. "3" followed by "/5".
                    myEvent.transform.GetChild(5).GetChild(0).GetComponent<UILabel>().text = eventLocalService.GetEventLimitCount(otherEventList[i],timeChange).ToString();
                    myEvent.transform.GetChild(5).GetChild(1).GetComponent<UILabel>().text = "/" + otherEventList[i].limitCount.ToString();
                    break;
            }
            UILabel eventNameLabel = myEvent.transform.GetChild(0).GetComponent<UILabel>();
            eventNameLabel.text = otherEventList[i].name;
			
            // Only event ids 1 to 3 get custom name colours; other ids keep the prefab's colours.
            // Dividing by 255 maps byte channels into Unity's 0–1 range, e.g. 135/255 ≈ 0.53.
            if(otherEventList[i].eventId==1)
            {
                eventNameLabel.color = new Color(135 / 255.0f, 45 / 255.0f, 10 / 255.0f);
                eventNameLabel.effectColor = new Color(1,219/255.0f,114/255.0f);
            }
            else if(otherEventList[i].eventId == 2)
            {
                eventNameLabel.color = Color.white;
                eventNameLabel.effectColor = new Color(113 / 255.0f, 12 / 255.0f, 175 / 255.0f);
            }
            else if (otherEventList[i].eventId == 3)
            {
                eventNameLabel.color = new Color(81 / 255.0f, 81 / 255.0f, 81 / 255.0f);
                eventNameLabel.effectColor = Color.white;
            }
			
            myEvent.transform.GetChild(3).GetComponent<UILabel>().text = otherEventList[i].desc;
            // The row background is fetched by name through the download server and assigned as
            // the texture of child 1.
            myEvent.transform.GetChild(1).GetComponent<UITexture>().mainTexture = ServiceFactory.SharedFactory.GetDownLoadServer().LoadImages(otherEventList[i].eventBackGroundName);  
        }
    }
}
