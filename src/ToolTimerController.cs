/*
 * Places a countdown widget for each active power-up tool and ends all tool effects on request. It
 * caches four widgets, one per tool type, under child 0. When a countdown notification names a
 * tool, its widget is shown if hidden and placed in a vertical stack. It is named with a rising
 * sequence number, which ToolTimerSelfControl uses to close gaps in the stack. The widget's
 * countdown then starts with the tool's duration.
 */
using UnityEngine;

public class ToolTimerController : MonoBehaviour
{
	private const float initalPositionX = -260f;
	private const float initalPositionY = 393f;
	internal const float spaceY = 116f;

	private int index;
	private IToolService myToolService;

	private GameObject magnetObj;
	
	private GameObject doublieCoinObj;
	
	private GameObject enlargeObj;

	private GameObject shiledObj;

	void Start()
	{
		myToolService = ServiceFactory.SharedFactory.GetToolService();
		
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_CREAT_NEW_TOOL_COUNTDOWN);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_KILL_ALL_TOOLS);

		// Widget order under child 0 is: double coin at 0, enlarge at 1, magnet at 2, shield at 3.
		magnetObj = transform.GetChild(0).GetChild(2).gameObject;
		doublieCoinObj = transform.GetChild(0).GetChild(0).gameObject;
		enlargeObj = transform.GetChild(0).GetChild(1).gameObject;
		shiledObj = transform.GetChild(0).GetChild(3).gameObject;
	}

	void Update()
	{

	}

	void CountDown()
	{
		
	}

	void HideIcon()
	{
		
	}

	void KillAllTools()
	{
		Player.sharedPlayer().GetComponent<Shield>().KillShield();
		Player.sharedPlayer().GetComponent<DoubleCoinManager>().KillDoubleCoin();
		Player.sharedPlayer().GetComponent<Enlarge>().KillEnlarge();
		Player.sharedPlayer().GetComponent<MagnetManager>().KillMagnet();
		// Each widget's ToolTimerSelfControl observes this notification and completes its
		// countdown.
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_TOOL_TIMER_KILL);
	}

	public void CreatNewToolCountDown(Notification notif)
	{
		GameObject obj = new GameObject();
		// The tool name in the notification data must match a TOOL_TYPE member, otherwise
		// Enum.Parse throws.
		TOOL_TYPE toolType = (TOOL_TYPE)System.Enum.Parse(typeof(TOOL_TYPE), notif.data["ToolType"].ToString());
		if (toolType == TOOL_TYPE.DOULE_COIN)
		{
			obj = doublieCoinObj;
		}
		else if (toolType == TOOL_TYPE.MAGNET)
		{
			obj = magnetObj;
		}
		else if (toolType == TOOL_TYPE.ENLARGE)
		{
			obj = enlargeObj;
		}
		else if (toolType == TOOL_TYPE.SHIELD)
		{
			obj = shiledObj;
		}
		//      如果相应的toolTimer未激活
		if (!obj.activeSelf)
		{
			obj.SetActive(true);
			int count = calculateCount();
			// calculateCount counts the widget itself, because it has just been activated: the
			// first active widget gets count 1 and sits at y 393, and a second gets count 2 and
			// sits at y 393 - 116 = 277.
			obj.transform.localPosition = new Vector3(initalPositionX, initalPositionY - spaceY * (count - 1), 0);
			// The sequence number becomes the widget's id; widgets with larger ids move up when a
			// smaller one ends.
			obj.name = index.ToString();
		}
		float time = myToolService.GetToolDuration(toolType);
		Debug.Log("<color=red>ToolDuration</color> " + time);
		// Runs even when the widget was already showing, so picking up the same tool again
		// restarts its countdown from the full duration.
		obj.GetComponent<ToolTimerSelfControl>().StartCountDown(time);
		index++;
	}

	private int calculateCount()
	{
		int count = 0;
		for (int i = 0; i < transform.GetChild(0).childCount; i++)
		{
			if (transform.GetChild(0).GetChild(i).gameObject.activeSelf)
			{
				count++;
			}
		}
		return count;
	}
}
