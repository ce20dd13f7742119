/*
 * Tests NotificationCenter's dispatch by name to methods of an observer component. NtObserver
 * records what reaches it: a private handler taking the Notification, a parameterless one, and an
 * IEnumerator one started as a coroutine. Posting calls the handlers before PostNotification
 * returns, so the asserts follow it without a step. The last two tests use the home level to check
 * that navigation swaps pages and that MyButton.isFreeze blocks clicks.
 */
namespace GameTests;

using System.Collections;
using UnityEngine;
using Xunit;
using static GameTests.Fresh;

public class NtObserver : MonoBehaviour
{
	public Notification got;
	public int plain;
	public int step;

	private void NtWithData(Notification notif) { got = notif; }
	void NtPlain() { plain++; }
	/// <summary>
	/// Sets step to 1 before its yield and to 2 on the next frame, showing where the coroutine
	/// paused.
	/// </summary>
	IEnumerator NtLater()
	{
		step = 1;
		yield return null;
		step = 2;
	}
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
		// Registering with a null third argument still delivers the plain post.
		NotificationCenter.DefaultCenter.AddObserver(o, "NtPlain", null);
		Hashtable data = new Hashtable();
		data["k"] = 7;
		NotificationCenter.DefaultCenter.PostNotification(o, "NtWithData", data);
		NotificationCenter.DefaultCenter.PostNotification(o, "NtPlain");
		// The handler gets the posted Hashtable itself, the same instance.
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
		// Destroy takes effect on the next step. After it, the post skips the destroyed observer
		// and still reaches the kept one.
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
		// The coroutine runs up to its first yield during the post.
		Assert.Equal(1, o.step);
		Engine.Step();
		Assert.Equal(2, o.step);
	}

	[Fact]
	public void NavigationHidesTheShownPageAndShowsTheAskedOne()
	{
		Home(true);
		Click("UI Root/HomePage/HomeActive/HomeGoToPlayer");
		Assert.NotNull(GameObject.Find("UI Root/PlayerPageController/PlayerPage"));
		Assert.Equal(NavigationStep.PLAYER_PAGE, NavigationController.GetCurrentNavigationStatus().navigationStep);
		Click("UI Root/HomePage/HomeActive/HomeGoToTail");
		// Showing the tail page removes the player page and loads one page under its own
		// controller.
		Assert.Null(GameObject.Find("UI Root/PlayerPageController/PlayerPage"));
		Assert.Equal(1, GameObject.Find("UI Root/TailPageActiveController").transform.childCount);
		Assert.Equal(NavigationStep.TAIL_PAGE, NavigationController.GetCurrentNavigationStatus().navigationStep);
	}

	[Fact]
	public void AButtonSendsItsClickUnlessFrozen()
	{
		Home(true);
		// isFreeze is static. It is set back to false here and also by Fresh.Save, so other tests
		// start unfrozen.
		MyButton.isFreeze = true;
		Click("UI Root/HomePage/HomeActive/HomeGotoToolBuy");
		Assert.Equal(0, GameObject.Find("UI Root/ToolBuyPageController").transform.childCount);
		MyButton.isFreeze = false;
		Click("UI Root/HomePage/HomeActive/HomeGotoToolBuy");
		Assert.Equal(1, GameObject.Find("UI Root/ToolBuyPageController").transform.childCount);
	}
}
