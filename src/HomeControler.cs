/*
 * Drives the home screen: on being shown it unhides its first child and, one frame later, runs a
 * chain of checks that post popups, guide steps, rewards and panel refreshes through
 * NotificationCenter. Its button handlers mostly post a navigation notification carrying a
 * NavigationStep, with badge level gating the pet and event pages. It also takes the server's
 * active event list and downloads each event's background image. Only after all downloads succeed
 * does it store the list and resend a pending score update, joining the event first when no group
 * id is stored. Network callbacks go back to the main thread before starting coroutines, and
 * EventLocalService.netStat records failures along the chain.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class HomeControler : MonoBehaviour
{
    /// <summary>
    /// Last event list received from the server; it starts empty, becomes null after a null result,
    /// and reaches the event service only through SetEventList once every image download has
    /// succeeded.
    /// </summary>
    IList<EventInfo> events = new List<EventInfo>();

    void Start()
    {
        //注册活动信息通知
        NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_HOME_ACTIVE_SHOW);
        NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_HOME_ACTIVE_CLOSE);
    }
    void Update()
    {

    }

    /// <summary>
    /// The order matters: PushDailyEvent may set guide index 12 and CheckPetGuideIsLock may set 15.
    /// Either one makes the later checks that require guide index -1 skip for this refresh, so only
    /// one guide or popup starts.
    /// </summary>
    IEnumerator RefreshUI()
    {
        // Waits one frame, so the checks run on the frame after the panel is moved back into view.
        yield return null;

        // When isLastChallenge is set, the daily event popup, pet guide and sign-in page are
        // skipped, but badges, panel refreshes, the free card and rank prizes still run.
        if (!UIPreloader.isLastChallenge)
        {
            PushDailyEvent();
            CheckPetGuideIsLock();
            CheckSign();
        }
        CheckBadgeIsLock();
        RefreshHomeUI();
        CoinFreeCardSendCheck();
        CheckGiveEventRankPrize();
    }
    /// <summary>
    /// 查看免费赛事
    /// </summary>
    void CheckGiveEventRankPrize()
    {
        //如果event活动已经结束
        IList<EventInfo> events = ServiceFactory.SharedFactory.GetEventLocalService().GetAllEvents();
        // Walks the event list from the local service, not the events field. A prize is considered
        // only for closed events in which the user has a group id other than -1 and whose rank
        // prize is not yet recorded as given.
        for (int i = 0; i < events.Count; i++)
        {
            //判断赛事结束没有
            if (ServiceFactory.SharedFactory.GetEventLocalService().GetEventStatus(events[i]) == EventStatus.CLOSED)
            {
                //判断是不是在赛事中
                if (ServiceFactory.SharedFactory.GetEventLocalService().GetUserGroupId(events[i].eventId, ServiceFactory.SharedFactory.GetUserService().GetUserId()) != -1)
                {
                    //判断是否领取过 排名奖励
                    if (!ServiceFactory.SharedFactory.GetEventLocalService().GetEventRankPrizeIsGetReward(events[i].eventId))
                    {
                        //给与奖励
                        int rank = ServiceFactory.SharedFactory.GetEventLocalService().GetUserRankInEvent(events[i].eventId); ;
                        // A rank of -1 means no rank is stored, so nothing is granted and the
                        // prize is not marked as given; it is checked again on the next refresh.
                        if (rank != -1)
                        {
                            int prizeindex = -1;
                            // Every range is scanned and the last match wins. For example, with
                            // rank 5 and ranges [1-3] and [4-10], prizeindex ends as 1, and if two
                            // ranges both held 5 the later one would be used.
                            for (int j = 0; j < events[i].eventFinalRankPrize.Count; j++)
                            {
                                if (rank <= events[i].eventFinalRankPrize[j].rankEnd && rank >= events[i].eventFinalRankPrize[j].rankStart)
                                {
                                    prizeindex = j;
                                }
                            }
                            if (prizeindex != -1) //数组越界判断
                            {
                                // Each reward in the matched range is collected first, and then
                                // the reward panel is shown with the whole range entry.
                                for (int k = 0; k < events[i].eventFinalRankPrize[prizeindex].rankPrize.Count; k++)
                                {
                                    ServiceFactory.SharedFactory.GetRewardService().CollectReward(events[i].eventFinalRankPrize[prizeindex].rankPrize[k].type, events[i].eventFinalRankPrize[prizeindex].rankPrize[k].count);
                                }
                                //设置显示内容
                                Hashtable preData = new Hashtable();
                                preData.Add(EventLocalService.IS_RANK_PRIZE_KEY, true);
                                preData.Add(EventLocalService.PRE_GIVE_RANK_PRIZE_KEY, events[i].eventFinalRankPrize[prizeindex]);
                                //打开界面
                                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GET_REWARD_PANEL_SHOW, preData);
                            }
                            // This is marked even when no range matched, so a rank outside every
                            // range is not rechecked on later refreshes.
                            ServiceFactory.SharedFactory.GetEventLocalService().GiveEventRankPrize(events[i].eventId);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 赠送免费的金币突袭卡卡
    /// </summary>
    void CoinFreeCardSendCheck()
    {
        // Grants at most one card per call. Consuming the key's daily amount right after the grant
        // is what stops repeat grants while that amount stays at zero.
        if (ServiceFactory.SharedFactory.GetTimeService().GetDailyAmount(MarketCardController.FREE_COIN_CARD_DAILY_SEND_KEY) > 0)
        {
            ServiceFactory.SharedFactory.GetUserInfoService().AddFreeCoinCardCount(1, true);
            ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCount(MarketCardController.FREE_COIN_CARD_DAILY_SEND_KEY);
        }
    }

    /// <summary>
    /// One of these, UI_PET_BUTTON_REFRESH, is observed by PetButtonRefresh, which re-evaluates the
    /// pet button against the badge level.
    /// </summary>
    void RefreshHomeUI()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_BUTTON_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_BUTTON_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_TEAMPANEL);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_BUTTON_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_EQUIPED_TAIL_AND_PET_REFRESH);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_BOOK_TIP_REFRESH);
    }

    public void CheckPetGuideIsLock()
    {
        // Starts the pet guide (index 15) only once: no other guide may be running, the first-pet
        // flag must be set, and badge level must be exactly 3. The flag is then cleared.
        if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstPet() && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1 && ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() == 3)
        {
            ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(15);
            ServiceFactory.SharedFactory.GetGuideService().SetIsFirstPet(false);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
        }
    }

    void PushDailyEvent()
    {
        // Any guide index other than -1 ends the method here, so the daily popup never interrupts
        // a running guide.
        if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != -1)
        {
            return;
        }

        if (ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() >= 2)
        {
            EventInfo dailyReminderEvent = ServiceFactory.SharedFactory.GetEventLocalService().GetDailyReminderEvent();
            if (dailyReminderEvent != null)
            {
                int dailyDifference = ServiceFactory.SharedFactory.GetTimeService().GetDailyAmount(EventService.DAILY_PUSH_KEY);
                // The popup is shown only while the daily push amount is positive, and that amount
                // is consumed right after posting it.
                if (dailyDifference > 0)
                {
                    Debug.Log("log le me ");
					Hashtable data = new Hashtable();
					data.Add(ConmonPop.GENERAL_MESSAGE_KEY,"每日赛事活动开始啦~");
					NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP,data);
					ServiceFactory.SharedFactory.GetTimeService().UseDailyAmountCount(EventService.DAILY_PUSH_KEY);

					// The first time this popup is shown, guide step 12 also starts, and the
					// first-event flag is cleared so the guide does not repeat.
					if (ServiceFactory.SharedFactory.GetGuideService().GetIsFirstEvent())
                    {
						ServiceFactory.SharedFactory.GetGuideService().SetGuideIndex(12);
                        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
						ServiceFactory.SharedFactory.GetGuideService().SetIsFirstEvent(false);
                    }
                }
            }
        }
    }

    void CheckSign()
    {
        DateTime date = DateTime.Now;
        // The sign-in page opens while its daily amount is positive and no guide runs. Nothing is
        // consumed here, so it reopens on each home refresh until that amount changes elsewhere.
        if (ServiceFactory.SharedFactory.GetTimeService().GetDailyAmount(SignInService.SIGN_IN_IS_COMPLETE_KEY) > 0 && ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIGN_IN_PAGE_SHOW);
        }
    }

    public void CheckBadgeIsLock()
    {
        bool ableCharge = true;
        // Badge locks are updated only with no guide running or at guide index 10.
        ableCharge = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == -1 || ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 10;
        if (ableCharge)
        {
            ServiceFactory.SharedFactory.GetBadgeService().UpdateBadgeLock();
            // The notice flag is cleared before the popup is posted, so one raised flag produces
            // one popup.
            if (ServiceFactory.SharedFactory.GetBadgeService().GetNoticeBadgeChallange())
            {
                ServiceFactory.SharedFactory.GetBadgeService().SetNoticeBadgeChallange(false);

				Hashtable data = new Hashtable();
				data.Add(ConmonPop.GENERAL_MESSAGE_KEY,"徽章挑战机会出现");
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP,data);
            }
        }
    }


    public void HomeActiveClose()
    {
        // The first child stays active and is hidden by moving it far off-screen; HomeActiveShow
        // puts it back at the origin.
        this.transform.GetChild(0).localPosition = new Vector3(-9999, -9999, 0);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_BOOK_SEQUENCE_STOP);
    }

    public void HomeActiveShow()
    {
        if (!EventLocalService.netStat)
        {
            Debug.LogError("1");
        }
        // Unused assets are unloaded before the home view is shown again and RefreshUI starts.
        Resources.UnloadUnusedAssets();
        this.transform.GetChild(0).localPosition = Vector3.zero;
        StartCoroutine(RefreshUI());
    }

    public void HomeGotoToolBuy()
    {
        int strengthCount = ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount();
        // With strength above zero this opens the tool buy page; otherwise it posts the stamina
        // shortage notification instead.
        if (strengthCount > 0)
        {
            Hashtable data = new Hashtable();
            data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.TOOL_BUY_PAGE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_STAMINA_SHORTAGE);
        }
    }

    public void HomeGotoPet()
    {
        // Pets need badge level 3, the same threshold PetButtonRefresh uses. Below it, a short
        // message is shown at a fixed position instead of navigating.
        if (ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() < 3)
        {
            Vector3 pos = new Vector3(0, -115, 0);

            ConmonPop.passShowSimpleMessage(this, pos, "需获得黄金徽章解锁宠物", true);
        }
        else
        {
            Hashtable data = new Hashtable();
            data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PET_PAGE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
        }
    }

    public void HomeGotoCoinMarket()
    {
        // The market and page handlers below all follow this pattern: a Hashtable holding the
        // target NavigationStep under CURRENT_NAVIGATION_KEY, posted as a page-show notification.
        Hashtable data = new Hashtable();
        data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.COIN_MARKET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
    }

    public void HomeGotoDiamondMarket()
    {
        Hashtable data = new Hashtable();
        data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.DIAMOND_MARKET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
    }

    public void HomeGotoStaminaMarket()
    {
        Hashtable data = new Hashtable();
        data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.STAMINA_MARKET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
    }

    public void HomeGotoCardMarket()
    {
        Hashtable data = new Hashtable();
        data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.CARD_MARKET);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
    }

    public void HomeGoToTask()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TASK_PANEL_SHOW);
    }

    public void HomeGoToBadgeTask()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_BADGE_PANEL_SHOW);
    }

    public void HomeGoToTail()
    {
        Hashtable data = new Hashtable();
        data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.TAIL_PAGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
    }

    public void HomeGoToBadgeToolUpgrade()
    {
        Hashtable data = new Hashtable();
        data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.TOOL_UPGRADE_PAGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
    }

    public void HomeGoToPlayer()
    {
        Hashtable data = new Hashtable();
        data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PLAYER_PAGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
    }

    public void HomeGoToPlayerBook()
    {
        Hashtable data = new Hashtable();
        data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PLAYER_BOOK_PAGE);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
    }

    public void HomeGoToMail()
    {
        // Shows the mail panel and also hides the side panel.
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_MAIL_ACTIVE_SHOW);
        //隐藏侧边
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_SIDE_PANEL_HIDE);
    }

    public void HomeGoToEvent()
    {
        Hashtable data = new Hashtable();
        // The same Hashtable carries either the popup message (badge level below 2) or the event
        // page navigation key, depending on the branch.
        if (ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() < 2)
        {
            data.Add(ConmonPop.GENERAL_MESSAGE_KEY, "还未解锁白银徽章，无法参加赛事");
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_GENERAL_POP, data);
        }
        else
        {
            data.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.EVENT_PAGE);
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, data);
        }
    }

    /// <summary>
    /// 服务器返回活动数据,处理下载图片
    /// </summary>
    /// <param name="result"></param>
    public void GetActiveEventInfoList(GetActiveEventInfoListResult result)
    {
        // Server callback. A null result clears the events field and starts no download.
        if (result != null)
        { 
            events = result.eventList;
            // The coroutine is queued for the main thread, because StartCoroutine is a Unity call
            // that must come from the main thread.
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() => { StartCoroutine(DownLoadEventPic()); });
            Debug.LogError("2");
        }
        else
        {
            events = null;
        }
    }


    IEnumerator DownLoadEventPic()
    {
        List<string> needDownListPic = new List<string>();
        if (events != null)
        {
            for (int i = 0; i < events.Count; i++)
            {
                // Each event contributes one URL: picUrl, then its background name, then ".png".
                needDownListPic.Add(JFSocket.picUrl + events[i].eventBackGroundName + ".png");
            }
        }

        // A DownLoadImage component is added for this batch, and its completion callback removes
        // the component again.
        DownLoadImage downPic = gameObject.AddComponent<DownLoadImage>();
        downPic.imagesDownLists = needDownListPic;
        downPic.downLoadAllAsseteCompeleteEvent = DownLoadImagetCompelete;
        downPic.SartDownImages();
        yield return null;
    }
    private void DownLoadImagetCompelete(bool iscomplete)
    {
        DownLoadImage downPic = gameObject.GetComponent<DownLoadImage>();
        Destroy(downPic);
        Debug.LogError(iscomplete);
        Debug.LogError("netstat=====" + iscomplete);
        // A failed download only sets netStat to false. The event list is not stored, and the
        // pending score update waits for a later successful batch.
        if (!iscomplete)
        {
            EventLocalService.netStat = false;
        }
        else
        {
            EventLocalService.netStat = true;
            ServiceFactory.SharedFactory.GetEventLocalService().SetEventList(events);
            // A saved score update that has not been marked successful is resent here.
            if (!ServiceFactory.SharedFactory.GetEventLocalService().GetLastUpdateScoreParmSuccess())
            {
                //上次更新分数参数
                UpdateScoreParam param = ServiceFactory.SharedFactory.GetEventLocalService().ReadUPdateScoreParm();
                //如果这个分数没有更新
                int userGroupId = ServiceFactory.SharedFactory.GetEventLocalService().GetUserGroupId(param.eventId, param.userId);
                // A group id of -1 or less means the user has not joined that event, so the user
                // joins first and the join callback continues the chain.
                if (userGroupId <= -1)
                {
                    new EventServiceAsync().joinEvent(param.userId, param.eventId, JoinEventCallback);
                }
                else
                {
                    StartCoroutine(PreUpdateScoreResult(userGroupId));
                }
            }
        }
    }

    public void JoinEventCallback(JoinEventResult result)
    {
        if (result != null)
        {
            // The returned group id is handed to PreUpdateScoreResult on the main thread. A null
            // result marks the network as down and stops the chain.
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() => { StartCoroutine(PreUpdateScoreResult(result.groupId)); });
        }
        else
        {
            EventLocalService.netStat = false;
        }

    }

    IEnumerator PreUpdateScoreResult(int groupId)
    {
        UpdateScoreParam param = ServiceFactory.SharedFactory.GetEventLocalService().ReadUPdateScoreParm();
        // Records the group for the saved event under the current user before sending the saved
        // score parameters.
        ServiceFactory.SharedFactory.GetEventLocalService().SetUserGroupId(param.eventId, ServiceFactory.SharedFactory.GetUserService().GetUserId(), groupId);

        new EventServiceAsync().updateScore(param, UpdateScoreResult);
        yield return null;
    }

    /// <summary>
    /// 更新分数结果
    /// </summary>
    /// <param name="result"></param>
    public void UpdateScoreResult(UpdateScoreResult result)
    {
        if (result != null)
        {
            UpdateScoreParam param = ServiceFactory.SharedFactory.GetEventLocalService().ReadUPdateScoreParm();
            // The returned rank is stored before the main-thread step, and CheckGiveEventRankPrize
            // later reads it to pick the prize range.
            ServiceFactory.SharedFactory.GetEventLocalService().SetUserRankInEvent(param.eventId, result.userRank);
            Debug.Log(("Update score result success!"));
            DoOnMainThread.ExecuteOnMainThread.Enqueue(() => { StartCoroutine(AfterUpdateScoreResult()); });
        }
        else
        {
            EventLocalService.netStat = false;
        }
    }

    IEnumerator AfterUpdateScoreResult()
    {
        // Success is marked only at the end of the chain, so a failure at any earlier step leaves
        // the flag false. The next successful image download then retries the join and score
        // update.
        ServiceFactory.SharedFactory.GetEventLocalService().SetLastUpdateScoreParmSuccess(true);
        ServiceFactory.SharedFactory.GetEventLocalService().UpdateEventRankDataSuccess(ServiceFactory.SharedFactory.GetEventLocalService().ReadUPdateScoreParm().eventId);
        Debug.LogError("运行了么？");
        yield return null;
    }

}
