/*
 * Handles a tap on one of three lineup slot buttons, whose GameObject name is parsed as the slot
 * index. A locked slot only pops up a message, placed by whether the event detail page is showing.
 * An unlocked slot is stored in PlayerListDisplay.cardButtonNumber and shown in the header, and
 * then notifications show and refresh the list. The index must be stored before the refresh
 * notification, because the refresh reads it.
 */
using System.Collections;
using UnityEngine;

public class PlayerListPanelButten : MonoBehaviour
{
	/// <summary>
	/// Looked up by name in Start when not assigned.
	/// </summary>
	public GameObject PlayerListPanel;
	private int buttonNumber;

	/// <summary>
	/// 判断三个格子有没有解锁，解锁之后修改PlayerListPanel里边的数字并显示几号的角色信息
	/// </summary>
	private void Start ()
	{
		if (PlayerListPanel == null) {
			PlayerListPanel = GameObject.Find ("PlayerListPanel");
		}
	}

	private void Update ()
	{

	}

	private void ClickThis ()
	{

		// The object name must be an integer, or int.Parse throws FormatException.
		buttonNumber = int.Parse (gameObject.name);
		bool isLock = ServiceFactory.SharedFactory.GetLineUpService ().GetSlotStatusIsUnLock (buttonNumber);
		// The message text differs between slot 1 and the other slots.
		if (!isLock) {
			Debug.Log ("go in there?");
			Hashtable tn = new Hashtable ();

			if (NavigationController.GetCurrentNavigationStatus ().navigationStep == NavigationStep.EVENT_DETAIL_PAGE) {
				Vector3 pos = new Vector3 (-100, -250, 0f);
				if (buttonNumber == 1) {
					ConmonPop.passShowSimpleMessage (this, pos, "获得青铜徽章解锁", true);
				} else {
					ConmonPop.passShowSimpleMessage (this, pos, "获得钻石徽章解锁", true);
				}
			} else {
				if (buttonNumber == 1) {
					Vector3 pos = new Vector3 (00, 155, 0f);
					ConmonPop.passShowSimpleMessage (this, pos, "获得青铜徽章解锁", true);
				} else {
					Vector3 pos = new Vector3 (190, 155, 0f);
					ConmonPop.passShowSimpleMessage (this, pos, "获得钻石徽章解锁", true);
				}
			}
			return;
		}
		PlayerListDisplay.cardButtonNumber = buttonNumber;
		ChangeCardNumber (buttonNumber);
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_TEAM_LIST_SHOW);
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_REFRESH_PLAYER_LIST);
	}

	/// <summary>
	/// 根据当前点击的按钮改变上阵的卡片
	/// </summary>
	private void ChangeCardNumber (int index)
	{
		string spriteName = string.Empty;
		string cardnum = string.Empty;
		// Turns the 0-based slot into a sprite and 1-based label, so index 2 shows "Select_III"
		// and "3"; other indices leave both empty.
		if (index == 0) {
			spriteName = "Select_I";
			cardnum = "1";
		} else if (index == 1) {
			spriteName = "Select_II";
			cardnum = "2";
		} else if (index == 2) {
			spriteName = "Select_III";
			cardnum = "3";
		}
		PlayerListPanel.transform.GetChild (0).GetChild (0).GetComponent<UISprite> ().spriteName = spriteName;
		UILabel num = PlayerListPanel.transform.GetChild (0).GetChild (1).GetComponent<UILabel> ();
		num.text = cardnum;
	}
}
