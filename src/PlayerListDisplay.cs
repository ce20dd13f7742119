/*
 * Builds the scrolling list of cards the player can put into the lineup slot held in the static
 * cardButtonNumber. Refresh removes the old rows and orders the cards with lineup members first.
 * It draws the card already in the chosen slot into a separate fixed row, and creates PlayerRow
 * prefabs for the others, recording each row position's card id in rowIndexToCardId.
 * RefreshCardByCardId fills one row from the card, the player JSON, the score multiplier and the
 * lineup. cardButtonNumber must hold a valid slot index before Refresh runs, because every path
 * indexes the lineup array with it.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System.Collections;

public class PlayerListDisplay : MonoBehaviour
{
	/// <summary>
	/// Great-grandparent of this object, found in Awake; Refresh reads the clear button at child
	/// 0/2 and moves the object at child 0/4.
	/// </summary>
	private GameObject myPlayerListPanel;
	private ICardService cardService;
	private ILineUpService lineupService;
	/// <summary>
	/// Maps a created row's position to its card id; sized to the total card count, so there is
	/// room even if every card becomes a row.
	/// </summary>
	private int[] rowIndexToCardId;
	/// <summary>
	/// Index of the lineup slot being edited, written by PlayerListPanelButten; the initial -1
	/// would make any lineup lookup throw IndexOutOfRangeException if Refresh ran first.
	/// </summary>
	public static int cardButtonNumber = -1;

	private void Start ()
	{

	}

	private void Awake ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_REFRESH_PLAYER_LIST);
		cardService = ServiceFactory.SharedFactory.GetCardService ();
		lineupService = ServiceFactory.SharedFactory.GetLineUpService ();
		rowIndexToCardId = new int[cardService.GetAllCards ().Count];

		// Depends on this object sitting exactly three levels below the panel root.
		myPlayerListPanel = transform.parent.parent.parent.gameObject;
	}

	private void Update ()
	{
	}

	/// <summary>
	/// Child indices of playerRow (0 name, 2 level, 4 card view, 5 score, 10 to 12 buttons, 14 or
	/// 17 skill block) must match the row prefab.
	/// </summary>
	private void RefreshCardByCardId (GameObject playerRow, int cardId)
	{
		int[] lineup = lineupService.GetLineUp ();

		JsonData players = PlayerDataProvider.getPlayers ();
		Card card = cardService.GetCard (cardId);

		int characterId = card.characterId;
		JsonData player = players [characterId];

		// 显示一覧画面的卡片，分两种情况
		if (ServiceFactory.SharedFactory.GetLineUpService ().isInLineup (card.id)) {//这些卡是在阵容中的卡
			playerRow.transform.GetChild (4).GetComponent<CardSelfControl> ().CardSelfRenewal (card.id, CardStatus.NORMAL_TEAM);
		} else {
			playerRow.transform.GetChild (4).GetComponent<CardSelfControl> ().CardSelfRenewal (card.id, CardStatus.NORMAL);
		}
		// 阵中不显示CardSlot ，因此第0只不会变name，下面会判断当前阵容是否是-1
		if (!playerRow.name.Equals ("CurrentSlotRow")) {
			// PlayerListSelect parses this name back with int.Parse; the fixed CurrentSlotRow
			// keeps its name and is resolved through the lineup instead.
			playerRow.name = cardId.ToString ();
		}

		// 替换名称
		playerRow.transform.GetChild (0).GetComponent<UILabel> ().text = player ["name"].ToString ();

		// 替换分值
		float cardMultipler = ServiceFactory.SharedFactory.GetGameDataService ().GetCardScoreMultiplier (card.topStar, card.level, card.characterId);

		// "f1" keeps one decimal, so a multiplier of 2.04 shows as "2.0".
		playerRow.transform.GetChild (5).GetComponent<UILabel> ().text = cardMultipler.ToString ("f1");

		// 替换等级
		UILabel cardLevelText = playerRow.transform.GetChild (2).GetComponent<UILabel> ();
		int cardLevel = card.level;
		// The slot's own card gets the bare level and the skill block at child 14, while other
		// rows show "Lv." plus the level (7 becomes "Lv.7") and use the block at 17/2/2.
		if (card.id == lineup [cardButtonNumber]) {
			cardLevelText.text = cardLevel.ToString ();
			playerRow.transform.GetChild (14).GetChild (3).GetChild (3).gameObject.SetActive (false);
			playerRow.transform.GetChild (14).GetChild (3).GetChild (1).gameObject.SetActive (false);
			playerRow.transform.GetChild (14).GetChild (3).GetChild (0).gameObject.SetActive (false);
			playerRow.transform.GetChild (14).GetChild (3).GetChild (2).GetComponent<UILabel> ().pivot = UIWidget.Pivot.Left;
			playerRow.transform.GetChild (14).GetChild (3).GetChild (2).GetComponent<UILabel> ().text = ServiceFactory.SharedFactory.GetSkillService ().GetNowClicleCardSkillsDes (cardId);
			playerRow.transform.GetChild (14).GetChild (2).GetChild (0).GetComponent<UISprite> ().pivot = UIWidget.Pivot.Left;
			playerRow.transform.GetChild (14).GetChild (2).GetChild (0).GetComponent<UISprite> ().SetDimensions (300, 24);
		} else {
			cardLevelText.text = "Lv." + cardLevel;
			playerRow.transform.GetChild (17).GetChild (2).GetChild (2).GetChild (3).gameObject.SetActive (false);
			playerRow.transform.GetChild (17).GetChild (2).GetChild (2).GetChild (1).gameObject.SetActive (false);
			playerRow.transform.GetChild (17).GetChild (2).GetChild (2).GetChild (0).gameObject.SetActive (false);
			playerRow.transform.GetChild (17).GetChild (2).GetChild (2).GetChild (2).GetComponent<UILabel> ().pivot = UIWidget.Pivot.Left;
			playerRow.transform.GetChild (17).GetChild (2).GetChild (2).GetChild (2).GetComponent<UILabel> ().text = ServiceFactory.SharedFactory.GetSkillService ().GetNowClicleCardSkillsDes (cardId);
			playerRow.transform.GetChild (17).GetChild (2).GetChild (1).GetChild (0).GetComponent<UISprite> ().pivot = UIWidget.Pivot.Left;
			playerRow.transform.GetChild (17).GetChild (2).GetChild (1).GetChild (0).GetComponent<UISprite> ().SetDimensions (300, 24);
		}

		// 开关删除按钮
		GameObject deleteButton = playerRow.transform.GetChild (10).gameObject;
		GameObject unableChangeButton = playerRow.transform.GetChild (11).gameObject;
		GameObject ableChangeButton = playerRow.transform.GetChild (12).gameObject;
		// All three buttons are cleared first, so exactly one ends up active: unable-change for
		// the slot's own card, delete for cards outside the lineup, able-change for cards in
		// another slot.
		ableChangeButton.SetActive (false);
		unableChangeButton.SetActive (false);
		deleteButton.SetActive (false);

		if (card.id == lineup [cardButtonNumber]) {
			unableChangeButton.SetActive (true);
		} else if (lineupService.GetCardLineupIndex (card.id) == -1) {//不在阵容中
			deleteButton.SetActive (true);
		} else {
			ableChangeButton.SetActive (true);
		}

	}

	/// <summary>
	/// Fills child 0 of the created prefab, not its root, with the card recorded for that row
	/// position.
	/// </summary>
	public void RefreshCard (GameObject playerRow, int rowIndex)
	{
		RefreshCardByCardId (playerRow.transform.GetChild (0).gameObject, rowIndexToCardId [rowIndex]);
	}

	public void Refresh ()
	{
		// Destroy only takes effect at the end of the frame, so DetachChildren is needed to keep
		// the old rows out of childCount and GetChild for the new ones.
		for (int i = 0; i < transform.childCount; i++) {
			Destroy (transform.GetChild (i).gameObject);
		}
		transform.DetachChildren ();

		int[] lienup = lineupService.GetLineUp ();
		IList<Card> cArr = cardService.GetAllCards ();
		IList<Card> intoList = new List<Card> ();
		// Two passes put lineup cards first and the rest after, each group in service order;
		// characterId 11 and 12 are skipped in both.
		for (int i = 0; i < cArr.Count; i++) {
			if (cArr [i].characterId != 11 && cArr [i].characterId != 12 && ServiceFactory.SharedFactory.GetLineUpService ().isInLineup (cArr [i].id)) {
				intoList.Add (cArr [i]);
			}
		}
		for (int i = 0; i < cArr.Count; i++) {
			if (cArr [i].characterId != 11 && cArr [i].characterId != 12 && !ServiceFactory.SharedFactory.GetLineUpService ().isInLineup (cArr [i].id)) {
				intoList.Add (cArr [i]);
			}
		}
		// -1 when the chosen slot is empty, which hides the clear button below.
		int backFsithId = lineupService.GetLineUp () [cardButtonNumber];

		PlayerListWrapContent playerListWrapContentComponent = this.gameObject.GetComponent<PlayerListWrapContent> ();
		// Removed at once so the component added later is the only one and gets bounds for the new
		// row count.
		GameObject.DestroyImmediate (playerListWrapContentComponent);
		// 如果已经有清空按钮，检测一遍，按照状况打开或关闭

		GameObject deleteButton = myPlayerListPanel.transform.GetChild (0).GetChild (2).gameObject;
		if (backFsithId != -1) {
			//		格子上已有角色，打开清空角色按钮

			deleteButton.gameObject.SetActive (true);
		} else {
			//			如果格子上是空的，无法清空角色

			deleteButton.gameObject.SetActive (false);
		}

		int realRowCount = 0;
		// 每次点击格子，替换scrollView中的内容
		bool isOnSlotCard = false;//判断当前位置是否已经有卡片
		// Filled with every listed card except the slot's own, in intoList order.
		rowIndexToCardId = new int[cardService.GetAllCards ().Count];
		for (int i = 0; i < intoList.Count; i++) {
			if (intoList [i].id == lienup [cardButtonNumber]) {
				GameObject playerRow = transform.parent.parent.GetChild (2).gameObject;
				isOnSlotCard = true;
				// 替换当前上场队员
				RefreshCardByCardId (playerRow, intoList [i].id);

			} else {
				rowIndexToCardId [realRowCount++] = intoList [i].id;

			}
		}

		// Reused as the row counter; positions line up with rowIndexToCardId because both loops
		// skip the same card.
		realRowCount = 0;
		int rowCount = intoList.Count - (isOnSlotCard ? 1 : 0);
		// Caps created rows. With 20 cards and the slot's card listed, rowCount is 19 and the loop
		// checks i 0 to 8, making 9 rows, or 8 if the slot's card is among them; with 3 cards it
		// makes 3.
		int rowIndex = rowCount > 8 ? 8 : rowCount;

		Debug.Log ("rowCount" + rowIndex);
		for (int i = 0; i < rowIndex + 1; i++) {
			if (i < intoList.Count && intoList [i].id != lienup [cardButtonNumber]) {
				GameObject playerRow = (GameObject)Instantiate (Resources.Load ("UI/Homepage/PlayerRow"));
				playerRow.transform.parent = transform;
				playerRow.transform.localScale = new Vector3 (1f, 1f, 1f);
				// Rows stack 100 units apart, matching itemSize below.
				playerRow.transform.localPosition = new Vector3 (0, -realRowCount * 100, -50.5f);
				RefreshCard (playerRow, realRowCount);
				realRowCount++;
			}
		}

		StartCoroutine (adjustScollView ());

		//别删除
		if (realRowCount > 4) {
			playerListWrapContentComponent = this.gameObject.AddComponent<PlayerListWrapContent> ();
			playerListWrapContentComponent.itemSize = 100;
			playerListWrapContentComponent.cullContent = false;
			playerListWrapContentComponent.minIndex = -(isOnSlotCard ? intoList.Count - 2 : intoList.Count - 1);
			playerListWrapContentComponent.maxIndex = 0;
		} 
		UIPanel slotpanel = (UIPanel)transform.parent.gameObject.GetComponent<UIPanel> ();
		slotpanel.onClipMove = null;
		transform.parent.transform.localPosition = new Vector3 (0f, -29, 0f);
		// An empty slot has no fixed row, so the list moves up and the clip height grows from
		// 532.7 to 653.04.
		if (lienup [cardButtonNumber] == -1) {
			transform.parent.transform.localPosition = new Vector3 (0f, 91.3399963f, 0f);
			slotpanel.clipRange = new Vector4 (slotpanel.clipRange.x, -48.8f, slotpanel.clipRange.z, 653.0400390625f);
			GameObject Oyk = myPlayerListPanel.transform.GetChild (0).GetChild (4).gameObject;
			Oyk.transform.localPosition = new Vector3 (Oyk.transform.localPosition.x, 120.7715f, Oyk.transform.localPosition.z);
			transform.parent.transform.gameObject.GetComponent<UIScrollView> ().ResetPosition ();
			transform.parent.transform.localPosition = new Vector3 (0f, 91.3399963f, 0f);
			Debug.Log ("go here!!!!");
		} else {
			slotpanel.clipOffset = new Vector2 (slotpanel.clipOffset.x, 29);
			slotpanel.clipRange = new Vector4 (slotpanel.clipRange.x, -48.8f, slotpanel.clipRange.z, 532.6999999999999f);
			GameObject Oyk = myPlayerListPanel.transform.GetChild (0).GetChild (4).gameObject;
			Oyk.transform.localPosition = new Vector3 (Oyk.transform.localPosition.x, 0, Oyk.transform.localPosition.z);
		}

//		解决显示不到最顶部的问题

		transform.parent.transform.gameObject.GetComponent<UIScrollView> ().ResetPosition ();
	}

	public void RefreshPlayerList ()
	{
		Refresh ();
	}

	/// <summary>
	/// Waits one frame so ResetPosition runs after the new rows are in place.
	/// </summary>
	IEnumerator adjustScollView () 
	{
		yield return null;
		transform.parent.GetComponent<UIScrollView> ().ResetPosition ();
	}
}
