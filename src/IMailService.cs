/*
 * Mail contract with separate friend and system lists. Friend mail is removed, while system mail
 * is received or marked read.
 */
using System.Collections.Generic;

public interface IMailService
{
	IList<FriendMail> GetFriendMails();
	IList<SystemMail> GetSystemMails();
	int GetSystemMailNotReadCount();
	void RemoveAllFriendMail();
	void ReceiveAllSystemMail();
	void RemoveFriendMail(int i);
	SystemMail GetSystemMail(int id);
	void SetNotificationMailIsRead(int id);
	void ReceiveSystemMail(SystemMail systemMail);
}
