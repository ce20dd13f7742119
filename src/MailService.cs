/*
 * Holds friend and system mail in memory, seeded with sample mails by the constructor. Collecting
 * a mail passes its gift type and count to the reward service, then removes the mail from its
 * list. Whether a notification mail has been read is stored in PreviewLabs.PlayerPrefs under
 * SYSTEM_MAIL_IS_READ_KEY plus the mail id; gift mails never get a read flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MailService : IMailService
{
    public IList<FriendMail> friendMailList = new List<FriendMail>();
    public IList<SystemMail> systemMailList = new List<SystemMail>();
    private static string SYSTEM_MAIL_IS_READ_KEY = "SYSTEM_MAIL_IS_READ_KEY";
  
    public MailService()
    {
        // Gifts cycle by i % 3. Mails 0, 3 and 6 carry t008 × 500, mails 1, 4 and 7 carry t009 ×
        // 5, and mails 2 and 5 carry t010 × 1.
        for (int i = 0; i < 8; i++)
        {
            FriendMail friendMail = new FriendMail();
            friendMail.name = "好友 No." + i;
            if (i % 3 == 0)
            {
                friendMail.giftType = "t008";
                friendMail.giftCount = 500;
                friendMail.description = "好友送你一堆金币";
            }
            else if (i % 3 == 1)
            {
                friendMail.giftType = "t009";
                friendMail.giftCount = 5;
                friendMail.description = "好友送你一份钻石";
            }
            else
            {
                friendMail.giftType = "t010";
                friendMail.giftCount = 1;
                friendMail.description = "好友送你一滴体力";
            }
            friendMailList.Add(friendMail);
        }

        // Mail 0 is the only notification: it has text but no gift. Ids 1 to 3 are gift mails
        // without text.
        SystemMail systemMail = new SystemMail();
        systemMail.id = 0;
        systemMail.name = "系统公告";
        systemMail.description = "你有一封来自系统的信";
        systemMail.isNotification = true;
        systemMail.text = "    亲爱的小鱼们，非常不幸的告诉大家，小猫咪要行动啦。不想被小猫咪吃掉吧，那么大家快跑吧~！";
        systemMail.giftType = null;
        systemMail.giftCount = 0;

        systemMailList.Add(systemMail);
      

        SystemMail systemMail1 = new SystemMail();
        systemMail1.id = 1;
        systemMail1.name = "系统邮件";
        systemMail1.description = "小花猫送你一堆金币";
        systemMail1.isNotification = false;
        systemMail1.text = null;
        systemMail1.giftType = "t008";
        systemMail1.giftCount = 500;
        systemMailList.Add(systemMail1);

        SystemMail systemMail2 = new SystemMail();
        systemMail2.id = 2;
        systemMail2.name = "系统邮件";
        systemMail2.description = "小白猫送你一份钻石";
        systemMail2.isNotification = false;
        systemMail2.text = null;
        systemMail2.giftType = "t009";
        systemMail2.giftCount = 10;
        systemMailList.Add(systemMail2);

        SystemMail systemMail3 = new SystemMail();
        systemMail3.id = 3;
        systemMail3.name = "系统邮件";
        systemMail3.description = "小黑猫送你一份体力";
        systemMail3.isNotification = false;
        systemMail3.text = null;
        systemMail3.giftType = "t010";
        systemMail3.giftCount = 2;
        systemMailList.Add(systemMail3);
    }

    /// <summary>
    /// Both getters return the live lists, so edits a caller makes change the service's state.
    /// </summary>
    public IList<FriendMail> GetFriendMails()
    {
        return friendMailList;
    }

    public IList<SystemMail> GetSystemMails()
    {
        return systemMailList;
    }

    /// <summary>
    /// Linear search by id; returns null when no mail matches.
    /// </summary>
    public SystemMail GetSystemMail(int id)
    {
        for (int i = 0; i < systemMailList.Count; i++)
        {
            if (systemMailList[i].id == id)
            {
                return systemMailList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Gift mails are copied into a separate list first because ReceiveSystemMail removes from
    /// systemMailList, and removing while walking that list by index would skip the mail after each
    /// removal. Notification mails are left in place.
    /// </summary>
    public void ReceiveAllSystemMail()
    {
        IList<SystemMail> s = new List<SystemMail>();
        for (int i = 0; i < systemMailList.Count; i++)
        {
            if (!systemMailList[i].isNotification)
            {
                s.Add(systemMailList[i]);
            }
        }

        for (int i = 0; i < s.Count; i++)
        {
            ReceiveSystemMail(s[i]);
        }
    }

    public void ReceiveSystemMail(SystemMail systemMail)
    {
        ServiceFactory.SharedFactory.GetRewardService().CollectReward(systemMail.giftType, systemMail.giftCount);
        systemMailList.Remove(systemMail);
    }


    /// <summary>
    /// i is a position in friendMailList, not an id; the mails after it shift down by one once it
    /// is removed.
    /// </summary>
    public void RemoveFriendMail(int i)
    {
        ServiceFactory.SharedFactory.GetRewardService().CollectReward(friendMailList[i].giftType, friendMailList[i].giftCount);
        friendMailList.RemoveAt(i);
    }

    public void RemoveAllFriendMail()
    {
        for (int i = 0; i < friendMailList.Count; i++)
        {
            ServiceFactory.SharedFactory.GetRewardService().CollectReward(friendMailList[i].giftType, friendMailList[i].giftCount);
        }
        friendMailList.Clear();
    }

    public void SetNotificationMailIsRead(int id)
    {
        string key = SYSTEM_MAIL_IS_READ_KEY + id;
        PreviewLabs.PlayerPrefs.SetBool(key, true, true);
    }

    /// <summary>
    /// id must match a mail in systemMailList, since the lookup result is used directly. A
    /// notification with no stored flag gets false written first, and gift mails always report
    /// false.
    /// </summary>
    public bool GetNotificationMailIsRead(int id)
    {
        SystemMail systemMail = GetSystemMail(id);
        if (systemMail.isNotification)
        {
            string key = SYSTEM_MAIL_IS_READ_KEY + id;
            if (!PreviewLabs.PlayerPrefs.HasKey(key))
            {
                PreviewLabs.PlayerPrefs.SetBool(key, false, true);
            }
            return PreviewLabs.PlayerPrefs.GetBool(key);

        }
        return false;
    }

    /// <summary>
    /// Gift mails always report unread, so with no read flag stored the seeded list counts 4, and 3
    /// once mail 0 is marked read.
    /// </summary>
    public int GetSystemMailNotReadCount()
    {
        int count = 0;
        for (int i = 0; i < systemMailList.Count; i++)
        {
            if (GetNotificationMailIsRead(systemMailList[i].id))
            {
                continue;
            }
            count++;
        }
        return count;
    }
}
