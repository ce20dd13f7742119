/*
 * Builds and refreshes the player card bag as a vertical grid of rows of five card slots under a
 * scroll view on the parent object. RefreshUpdatepageBag puts the continuous lineup first and
 * fills up to six rows of slots. It also records which slot shows which card id in the static
 * IdToGameObject map. The static status methods either update a shown slot or store the status in
 * cardIdToCardStatus, which RefreshBagRow reads when a row is refilled. Both static maps are
 * created in Start, so the static methods need Start to have run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class PlayerPageBag : MonoBehaviour {

	public float iconWith =117;

	public float intervalX = 5;

	public float intervalY = 5;

	private int lineNumber = 5;

	public Vector3 initialPosition = new Vector3(-214.7f, -80f, 0);

	/// <summary>
	/// Blank slots are given this name, and RefreshBagRow checks for it to tell a blank slot from
	/// one whose name is a card id.
	/// </summary>
	public static string NOT_USED_KEY = "not used";

	/// <summary>
	/// At most this many rows are built; once the cards fill this many rows, a PlayerBagWrapContent
	/// is added.
	/// </summary>
	private int wrapRowCount = 6;

	public static Dictionary<int, GameObject> IdToGameObject;

	static private IDictionary<int,CardStatus> cardIdToCardStatus;
	public static string  UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY = "UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY";

	private IList<Card> correctCards;

	void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_INDEAFUALTCARD);
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_REFRESH_UPDATEPAGE_BAG_ISTUPO);
		IdToGameObject = new Dictionary<int, GameObject> ();
		cardIdToCardStatus = new Dictionary<int, CardStatus> ();
		RefreshUpdatepageBag ();
	}

	/// <summary>
	/// A card that has a slot is updated right away. A card without one only has its status stored
	/// for the next time a row is refilled.
	/// </summary>
	public static void ChangeCardStatus (int cardId, CardStatus cardStatus)
	{
		if (IdToGameObject.ContainsKey (cardId)) {
			IdToGameObject [cardId].GetComponent<CardSelfControl> ().CardSelfRenewal (cardId, cardStatus);
		} else {
			SetCardHolderStatus (cardId, cardStatus);
		}
	}

	public static void SetCardHolderStatus (int cardId, CardStatus cardStatus)
	{
		cardIdToCardStatus [cardId] = cardStatus;
	}


	public static void SetAllCardHolderStatus (CardStatus cardStatus)
	{
		IList<Card> allCards = ServiceFactory.SharedFactory.GetCardService ().GetAllCards();
		foreach (Card card in allCards) {
			cardIdToCardStatus[card.id] = cardStatus;
		}
	}

	/// <summary>
	/// A blank slot is renamed to NOT_USED_KEY and has child objects toggled by index. A used slot
	/// keeps its name, so callers set the card id as the name themselves.
	/// </summary>
	private void SetCardIsNotUsed(GameObject card, bool isNotUsed)
	{
		if(isNotUsed)
		{
			card.name = NOT_USED_KEY;
			card.transform.GetChild(13).gameObject.SetActive(true);
			card.transform.GetChild(5).GetComponent<UISprite>().spriteName = "None";
			card.transform.GetChild(3).gameObject.SetActive(false);
		}
		else
		{
			card.transform.GetChild(13).gameObject.SetActive(false);
			card.transform.GetChild(3).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Refills a row with the cards for rowIndex: for rowIndex 2, correctCards 10 to 14 go to
	/// children 0 to 4, and with 12 cards, slots 12 to 14 are blanked. Each status comes from
	/// cardIdToCardStatus, which needs an entry for every card id.
	/// </summary>
	public void RefreshBagRow(GameObject row, int rowIndex)
	{
		int teamNumber=  ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
		int start = rowIndex*lineNumber;

		for(int i=start;i<start+lineNumber;i++)
		{
			GameObject child = row.transform.GetChild(i-start).gameObject;
			if(i>=correctCards.Count)
			{
				SetCardIsNotUsed(child, true);
			}
			else
			{
				SetCardIsNotUsed(child, false);

				// Removes the slot's old id from IdToGameObject, so that each id maps only to the
				// slot now showing it.
				if(!child.name.Equals(NOT_USED_KEY))
				{
					int oldKey = int.Parse(child.name);
					IdToGameObject.Remove (oldKey);
				}

				IdToGameObject[correctCards[i].id] = child;
				child.SetActive(true);


				child.name = correctCards[i].id.ToString();
				child.GetComponent<CardSelfControl>().CardSelfRenewal(correctCards[i].id, cardIdToCardStatus[correctCards[i].id]);
			}
		}
	}

	private bool isUpGrad = false;
	/// <summary>
	/// Makes the next RefreshUpdatepageBag skip selecting the first card; the flag is cleared after
	/// one refresh.
	/// </summary>
	public void SetIsUpgradOrTupo()
	{
		isUpGrad = true;

		Debug.LogError("JINRU SHEZ ");
	}
	public void RefreshUpdatepageBag()
	{
		Debug.Log("refresh player bag");
		wrap = this.gameObject.GetComponent<PlayerBagWrapContent>();
		// The old wrap and scroll view are destroyed immediately, so the UIScrollView added next
		// is the only one on the parent.
		DestroyImmediate(wrap);
		DestroyImmediate (this.transform.parent.gameObject.GetComponent<UIScrollView> ());

		UIScrollView scrollView = this.transform.parent.gameObject.AddComponent<UIScrollView>();
		scrollView.contentPivot= UIWidget.Pivot.Top;
		scrollView.movement=UIScrollView.Movement.Vertical;

		scrollView.disableDragIfFits = true;



		JsonData allcards = PlayerDataProvider.getPlayers();



		correctCards = new List<Card>();


		IList<Card> cards =  ServiceFactory.SharedFactory.GetCardService().GetAllCards();
		for(int i=0;i<cards.Count;i++)
		{

			// Every card's stored status resets to NORMAL, which gives RefreshBagRow an entry for
			// each id.
			cardIdToCardStatus[cards[i].id] = CardStatus.NORMAL;
		}

		int teamNumber =  ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
		int[] teams = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();
		int[] lineUp = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();

		int[] cardids = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();
		IList<int> ids = new List<int>();

		// The continuous lineup ids come first, followed by the other cards in GetAllCards order.
		// For example, lineup [7,3] with cards [3,5,7] gives [7,3,5].
		for(int i=0; i<cardids.Length; i++)
		{
			ids.Add(cardids[i]);
		}

		for(int i=0; i<cards.Count; i++)
		{
			if(!ids.Contains(cards[i].id)){
				ids.Add(cards[i].id);
			}
		}

		for(int i=0; i<cards.Count; i++){
			correctCards.Add(ServiceFactory.SharedFactory.GetCardService().GetCard(ids[i]));
		}

		IdToGameObject.Clear();
		GameObject row = null;

		if(this.transform.childCount>0)
		{
			for(int i = 0;i < this.transform.childCount;i++)
			{
				Object.Destroy(this.transform.GetChild(i).gameObject);
			}
			// DetachChildren empties the child list at once, because Destroy only removes objects
			// at the end of the frame. The rows below are then built from index 0.
			this.transform.DetachChildren();
		}

		bool isNeedAddWrap = (this.transform.childCount>0);




		for(int i=0;i<this.transform.childCount;i++)
		{
			Transform child = this.transform.GetChild(i);
			child.localPosition = new Vector3(initialPosition.x, initialPosition.y-(iconWith+intervalX)*i, initialPosition.z);
			for(int j=0;j<child.childCount;j++)
			{
				SetCardIsNotUsed(child.GetChild(j).gameObject, true);
				child.GetChild(j).gameObject.GetComponent<UIDragScrollView>().scrollView = scrollView;
			}
		}

		// At least 20 slots (four rows) are laid out, and at most wrapRowCount rows. With 8 cards,
		// slots 8 to 19 are blank; with 40 cards, the loop stops after 30 slots.
		int count = cards.Count>20?cards.Count:20;
		for(int i=0;i<count;i++)
		{
			int rowIndex = i/lineNumber;
			int collumnIndex = i%lineNumber;
			if(i%lineNumber==0)
			{
				if(rowIndex>=wrapRowCount)
				{
					break;//only generated wrapRowCount rows
				}
				if(!isNeedAddWrap)
				{
					row = new GameObject();
					row.name = rowIndex.ToString();
					row.transform.parent = this.transform;
					row.transform.localScale = Vector3.one;
					row.transform.localPosition = new Vector3(initialPosition.x, initialPosition.y-(iconWith+intervalX)*rowIndex, initialPosition.z);
				}
				else
				{
					row = this.transform.GetChild(rowIndex).gameObject;
				}

			}

			GameObject card = null;
			if(!isNeedAddWrap)
			{
				card = (GameObject)Instantiate((GameObject)Resources.Load("UI/Player/PlayerCard"));
				card.transform.parent = row.transform;
				card.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
				card.transform.localPosition = new Vector3((iconWith+intervalX)*collumnIndex, 0,0);
			}
			else
			{
				card = row.transform.GetChild(collumnIndex).gameObject;
				card.SetActive(true);
			}

			if(i<cards.Count)
			{
				card.name = correctCards[i].id.ToString();

				// The first teamNumber slots hold lineup cards, so they are shown with
				// NORMAL_TEAM.
				if(i<teamNumber)
				{
					card.GetComponent<CardSelfControl>().CardSelfRenewal(correctCards[i].id, CardStatus.NORMAL_TEAM);
				}
				else
				{
					card.GetComponent<CardSelfControl>().CardSelfRenewal(correctCards[i].id, CardStatus.NORMAL);
				}
				IdToGameObject.Add (correctCards[i].id, card);
				SetCardIsNotUsed(card, false);
			}
			else
			{
				SetCardIsNotUsed(card, true);
			}
		}

		if (!isUpGrad) {
			// Selects the first slot by clicking it, unless SetIsUpgradOrTupo asked for this to be
			// skipped once.
			this.transform.GetChild(0).GetChild(0).GetComponent<CardSelfControl>().ClickThis();
		}

		isUpGrad = false;

		int allCardsCount = ServiceFactory.SharedFactory.GetCardService().GetAllCards().Count;
		// (cards.Count-1)/lineNumber+1 is the row count rounded up. For example, 31 cards give 7
		// rows, so the wrap is added with minIndex -6 and maxIndex 0.
		if((cards.Count-1)/lineNumber+1>=wrapRowCount)
		{
			Debug.Log("added wrap");
			wrap = this.gameObject.AddComponent<PlayerBagWrapContent>();

			wrap.itemSize = 108;
			wrap.cullContent = false;
			wrap.minIndex = -((cards.Count-1)/lineNumber+1 - 1);
			wrap.maxIndex =0;
			this.transform.localPosition = new Vector3(-215.08f,0,0);
		}
		else
		{
			this.transform.localPosition = Vector3.zero;
		}

		//make scrollview start in the top of panel
		this.transform.parent.localPosition = new Vector3(0f,80f,-50f);
		UIPanel parentPanel = this.transform.parent.gameObject.GetComponent<UIPanel>();
		parentPanel.onClipMove = null;
		parentPanel.clipOffset = new Vector2(0f,-205f);

		StartCoroutine (adjustScollView ());

	}

	/// <summary>
	/// Waits one frame, then sets the panel position and clip offset by card count. Up to 25 cards
	/// (five rows) keeps the values set at the end of RefreshUpdatepageBag; more cards move the
	/// panel up and shift the clip.
	/// </summary>
	private System.Collections.IEnumerator adjustScollView(){

		yield return null;

		UIPanel parentPanel = this.transform.parent.gameObject.GetComponent<UIPanel>();

		if (ServiceFactory.SharedFactory.GetCardService().GetAllCards().Count <= 25) {
			this.transform.parent.localPosition = new Vector3(0f,80f,-50f);

			parentPanel.clipOffset = new Vector2(0f,-205f);
		} else {
			this.transform.parent.localPosition = new Vector3(0f,5f,-50f);
			
			parentPanel.clipOffset = new Vector2(0f,-130f);
		}
		
	}

	/// <summary>
	/// The notification data must hold a number under UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY, and the
	/// repositioning waits that many seconds.
	/// </summary>
	public void RefreshUpdatepageBagInUpgrad(Notification notif)
	{
		float delayTime = float.Parse(notif.data[UPGRADE_OR_EVOLUTION_DELAY_TIME_KEY].ToString());
		StartCoroutine (SetCardsPositionInUpgrad(delayTime));
	}

	private System.Collections.IEnumerator SetCardsPositionInUpgrad(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		int id = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard().id;
		
		int[] lineup = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();
		
		// If the default card is not in the continuous lineup, the wrap is scrolled toward the
		// default card's row. Its slot is then clicked, and that slot must exist in
		// IdToGameObject.
		bool isCanTrans = true;
		for(int i=0; i<lineup.Length; i++)
		{
			if(lineup[i] == id)
			{
				isCanTrans = false;
			}
		}

		int defaultCardInCarsIndex = 0;
		if(isCanTrans)
		{
			IList<Card> cards = ServiceFactory.SharedFactory.GetCardService().GetAllCards();

			for(int i=0; i<cards.Count; i++){
				if(cards[i].id==id){
					defaultCardInCarsIndex = i;
				}
			}

			int row = defaultCardInCarsIndex/lineNumber;
			int rowCount = cards.Count/lineNumber;

			if(wrap!=null)
			{
				// With 40 cards, rowCount is 8. Row 7 scrolls to row 5, row 4 scrolls to row 4,
				// and rows 0 to 3 leave the wrap as it is.
				if(row>=rowCount-3)
				{
					wrap.UiWrapWithLong(rowCount-3);
				}
				else if(row>=4 && row<rowCount-3)
				{
					wrap.UiWrapWithLong(row);
				}
			}
		}
		
		((Component)IdToGameObject[id].transform).GetComponent<CardSelfControl>().ClickThis();
	}



	PlayerBagWrapContent wrap;
	public void RefreshEvolutionBag()
	{
	}
}
