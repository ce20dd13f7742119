/*
 * Turns a tap on a row's select button into a lineup change for the slot in
 * PlayerListDisplay.cardButtonNumber. Clicked gets the card id, and SelectDo removes, places or
 * swaps it, then posts team panel refresh and list hide notifications.
 */
using System.Collections;
using UnityEngine;

public class PlayerListSelect : MonoBehaviour
{
	private ILineUpService lineUpService;

	private void Start ()
	{
		lineUpService = ServiceFactory.SharedFactory.GetLineUpService ();

	}

	private void Update ()
	{

	}

	/// <summary>
	/// 如果是0则取消，如果不是则进行查找，查找当前卡片号是否在阵容中，反之在阵容中，进行替换；反之，不在阵容中，则更换上阵,同时进行存储，每次查找有没有改变，只要敲过 “选择” 确定按钮就进行保存
	/// </summary>
	private void Clicked ()
	{
		int cardId;
		// The fixed current row has no numeric name, so its card comes from the lineup.
		if (transform.parent.name == "CurrentSlotRow") {
			cardId = lineUpService.GetLineUp () [PlayerListDisplay.cardButtonNumber];
		} else {
			cardId = int.Parse (transform.parent.name);

		}
		SelectDo (cardId);
	}

	/// <summary>
	/// 选取的人进行操作
	/// </summary>
	/// <param name="cardId">Card identifier.</param>
	private void SelectDo (int cardId)
	{
		lineUpService = ServiceFactory.SharedFactory.GetLineUpService ();
		// Read before any change, because a swap moves this previous occupant.
		int lastCardId = lineUpService.GetLineUp () [PlayerListDisplay.cardButtonNumber];
		int cardButtonNumberValue = PlayerListDisplay.cardButtonNumber;

		int clickcardnum = calculateCardIndex (cardId);


		// Tapping the slot's own card removes it, unless both other slots are already -1; then a
		// popup appears and no notification is sent.
		if (lineUpService.GetLineUp () [PlayerListDisplay.cardButtonNumber] == cardId) {
			//		取消上阵操作
			int[] otherCardNumber = ReturnOtherCardNumber (PlayerListDisplay.cardButtonNumber);
			if (lineUpService.GetLineUp () [otherCardNumber [0]] == -1 && lineUpService.GetLineUp () [otherCardNumber [1]] == -1) {
				Debug.Log ("必须有一只鱼!!");
				Hashtable paramList = new Hashtable ();
				paramList.Add (ConmonPop.GENERAL_MESSAGE_KEY, "至少得有一条鱼不可以取消哦");
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_GENERAL_POP, paramList);
				return;
			}
			lineUpService.ChangeToLineup (PlayerListDisplay.cardButtonNumber, -1);
			string name = "-1";
			transform.parent.GetChild (0).name = name;
		} else if (clickcardnum == -1) {
			//		没有重复上阵
			lineUpService.ChangeToLineup (PlayerListDisplay.cardButtonNumber, cardId);
			transform.parent.GetChild (0).name = cardId.ToString ();
		} else if (clickcardnum != -1 && lineUpService.GetLineUp () [PlayerListDisplay.cardButtonNumber] != cardId) {
			//		交换上阵
			Debug.Log ("clickcardnum " + clickcardnum + " " + cardButtonNumberValue);
			lineUpService.ChangeToLineup (clickcardnum, lastCardId);
			lineUpService.ChangeToLineup (cardButtonNumberValue, cardId);
		} else {
			Debug.LogError ("ERROR!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
		}

		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_REFRESH_TEAMPANEL);
		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_TEAM_LIST_HIDE);
	}

	/// <summary>
	/// 返回不在此位的其他卡片的值，方便查找
	/// </summary>
	/// <returns>The other card number.</returns>
	/// <param name="cardIdx">Card identifier.</param>
	public int[] ReturnOtherCardNumber (int cardIdx)
	{
		int[] TheOtherNumber = new int[2];
		if (cardIdx == 0) {
			TheOtherNumber [0] = 1;
			TheOtherNumber [1] = 2;
		} else if (cardIdx == 1) {
			TheOtherNumber [0] = 0;
			TheOtherNumber [1] = 2;
		} else if (cardIdx == 2) {
			TheOtherNumber [0] = 0;
			TheOtherNumber [1] = 1;
		}
		return TheOtherNumber;
	}

	/// <summary>
	/// Scans only slots 0 to 2 and returns -1 when the card is in none.
	/// </summary>
	public int calculateCardIndex (int cardId)
	{
		for (int i = 0; i < 3; i++) {
			if (lineUpService.GetLineUp () [i] == cardId) {
				return i;
			}
			
		}
		return -1;
	}

}
