namespace GameTests;

using System.Collections;
using UnityEngine;
using Xunit;

public class NtObserver : MonoBehaviour
{
	public Notification got;
	public int plain;
	public int step;

	private void NtWithData(Notification notif) { got = notif; }
	void NtPlain() { plain++; }
	IEnumerator NtLater()
	{
		step = 1;
		yield return null;
		step = 2;
	}
}

public class NtPage : MonoBehaviour
{
	public Hashtable shownPlayer, shownTail;
	public int playerHides;

	void UiNavigationShowPLAYER_PAGE(Notification notif) { shownPlayer = notif.data; }
	void UiNavigationHidePLAYER_PAGE() { playerHides++; }
	void UiNavigationShowTAIL_PAGE(Notification notif) { shownTail = notif.data; }
}

public class NtTarget : MonoBehaviour
{
	public int clicks;
	void Clicked() { clicks++; }
}

public class NotificationTests
{
	static T Make<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	[Fact]
	public void PostReachesPrivateHandlerWithNotificationAndPlainHandler()
	{
		Engine.Reset();
		NtObserver o = Make<NtObserver>();
		NotificationCenter.DefaultCenter.AddObserver(o, "NtWithData");
		NotificationCenter.DefaultCenter.AddObserver(o, "NtPlain", null);
		Hashtable data = new Hashtable();
		data["k"] = 7;
		NotificationCenter.DefaultCenter.PostNotification(o, "NtWithData", data);
		NotificationCenter.DefaultCenter.PostNotification(o, "NtPlain");
		Assert.Same(data, o.got.data);
		Assert.Equal("NtWithData", o.got.name);
		Assert.Equal(1, o.plain);
	}

	[Fact]
	public void DestroyedObserverIsSkipped()
	{
		Engine.Reset();
		NtObserver gone = Make<NtObserver>(), kept = Make<NtObserver>();
		NotificationCenter.DefaultCenter.AddObserver(gone, "NtPlain");
		NotificationCenter.DefaultCenter.AddObserver(kept, "NtPlain");
		Object.Destroy(gone.gameObject);
		Engine.Step();
		NotificationCenter.DefaultCenter.PostNotification(kept, "NtPlain");
		Assert.Equal(1, kept.plain);
		Assert.Equal(0, gone.plain);
	}

	[Fact]
	public void EnumeratorHandlerRunsAsCoroutine()
	{
		Engine.Reset();
		NtObserver o = Make<NtObserver>();
		NotificationCenter.DefaultCenter.AddObserver(o, "NtLater");
		NotificationCenter.DefaultCenter.PostNotification(o, "NtLater");
		Assert.Equal(1, o.step);
		Engine.Step();
		Assert.Equal(2, o.step);
	}

	[Fact]
	public void NavigationHidesShownPageAndShowsAskedOne()
	{
		Engine.Reset();
		Make<NavigationController>();
		NtPage page = Make<NtPage>();
		NotificationCenter.DefaultCenter.AddObserver(page, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.PLAYER_PAGE);
		NotificationCenter.DefaultCenter.AddObserver(page, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.PLAYER_PAGE);
		NotificationCenter.DefaultCenter.AddObserver(page, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.TAIL_PAGE);

		Hashtable toPlayer = new Hashtable();
		toPlayer.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.PLAYER_PAGE);
		NotificationCenter.DefaultCenter.PostNotification(page, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, toPlayer);
		Assert.Same(toPlayer, page.shownPlayer);
		Assert.Equal(0, page.playerHides);
		Assert.Equal(NavigationStep.PLAYER_PAGE, NavigationController.GetCurrentNavigationStatus().navigationStep);

		Hashtable toTail = new Hashtable();
		toTail.Add(NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.TAIL_PAGE);
		NotificationCenter.DefaultCenter.PostNotification(page, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, toTail);
		Assert.Equal(1, page.playerHides);
		Assert.Same(toTail, page.shownTail);
		Assert.Equal(NavigationStep.TAIL_PAGE, NavigationController.GetCurrentNavigationStatus().navigationStep);
	}

	[Fact]
	public void MyButtonSendsOnClickNameUnlessFrozen()
	{
		Engine.Reset();
		NtTarget target = Make<NtTarget>();
		MyButton button = Make<MyButton>();
		button.target = target.gameObject;
		button.onClickName = "Clicked";
		button.SendMessage("OnClick");
		MyButton.isFreeze = true;
		button.SendMessage("OnClick");
		MyButton.isFreeze = false;
		Assert.Equal(1, target.clicks);
	}
}
