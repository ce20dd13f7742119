/*
 * Builds the scrolling list of evolution choices for the default card, up to eight rows, each made
 * from the "UI/Homepage/PlayerRow" prefab. Refresh reads the evolution card ids from the card
 * service and moves the selected card's id to the front. It then creates the rows and fills each
 * through RefreshCard and RefreshCardByCardId, which take their data from the player JSON and the
 * card, score and skill services. Once there are more than six rows, a wrap script is added, and
 * the scroll view is reset one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class PlayerEvolutionListDisplay : MonoBehaviour {
	private ICardService		cardService;
	private JsonData		players;
	private int[] rowIndexToCardId;
	/// <summary>
	/// Card ids in display order; a row's index picks its id from this list.
	/// </summary>
	private IList<int> correctCardIDs;
	// Use this for initialization
	void Start () {
		players = PlayerDataProvider.getPlayers();
		cardService = ServiceFactory.SharedFactory.GetCardService();
		
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_EVOLUTION_LIST);
		correctCardIDs = new List<int>();
	}
	
	private void RefreshCardByCardId(GameObject playerRow, int cardId){
		Card newEvolutionCard = cardService.GetCard(cardId);
		
		// Player JSON is indexed by the card's characterId.
		JsonData player = players[newEvolutionCard.characterId];
		Card defaultCard = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
		playerRow.name = cardId.ToString();
		playerRow.transform.GetChild(0).GetComponent<UILabel>().text = player["name"].ToString();
		playerRow.transform.GetChild(4).GetComponent<CardSelfControl>().CardSelfRenewal(newEvolutionCard.id,CardStatus.NORMAL);
		
		float scoreMul = ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier(newEvolutionCard.topStar,newEvolutionCard.level,newEvolutionCard.characterId);
		playerRow.transform.GetChild(5).GetComponent<UILabel>().text = scoreMul.ToString();
		
		playerRow.transform.GetChild(8).gameObject.SetActive(false);
		playerRow.transform.GetChild(10).gameObject.SetActive(false);
		playerRow.transform.GetChild(11).gameObject.SetActive(false);
		playerRow.transform.GetChild(12).gameObject.SetActive(false);
		
		playerRow.transform.GetChild(17).GetChild(2).GetChild(2).GetChild(0).gameObject.SetActive(false);
		playerRow.transform.GetChild(17).GetChild(2).GetChild(2).GetChild(1).gameObject.SetActive(false);
		playerRow.transform.GetChild(17).GetChild(2).GetChild(2).GetChild(3).gameObject.SetActive(false);
		playerRow.transform.GetChild(17).GetChild(2).GetChild(2).GetChild(2).GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
		playerRow.transform.GetChild(17).GetChild(2).GetChild(2).GetChild(2).GetComponent<UILabel>().text = ServiceFactory.SharedFactory.GetSkillService().GetNowClicleCardSkillsDes(cardId);
		
		playerRow.transform.GetChild(17).GetChild(2).GetChild(1).GetChild(0).GetComponent<UISprite>().pivot = UIWidget.Pivot.Left;
		playerRow.transform.GetChild(17).GetChild(2).GetChild(1).GetChild(0).GetComponent<UISprite>().SetDimensions(300, 24);
		
		// Only one of the markers at children 15, 14 and 13 is switched on: 15 for the default
		// card, 14 for the first selected card, 13 for any other card.
		if(newEvolutionCard.id == defaultCard.id){
			playerRow.transform.GetChild(15).gameObject.SetActive(true);
			Debug.Log("1");
		}else if(GeneralControler.selectCards.Count>0 ){
			if(newEvolutionCard.id == GeneralControler.selectCards[0].id){
				playerRow.transform.GetChild(14).gameObject.SetActive(true);
			}else{
				playerRow.transform.GetChild(13).gameObject.SetActive(true);
			}
			Debug.Log("2");
		}else{
			playerRow.transform.GetChild(13).gameObject.SetActive(true);
			Debug.Log("3");
		}
		GameObject starContainer = playerRow.transform.GetChild(7).gameObject;
		if(starContainer == null) Debug.Log("no star container!!!!");
		// Shows the last topStar children and hides the rest; with 5 children and topStar 3,
		// i=4..2 give 1..3 <= 3 and are shown, while i=1 and i=0 are hidden.
		for(int i=starContainer.transform.childCount - 1;i >= 0;i --){
			starContainer.transform.GetChild(i).gameObject.SetActive(starContainer.transform.childCount - i <= newEvolutionCard.topStar);
		}
		// Starts topStar-star below the last child; with 5 children, topStar 3 and star 2 it
		// starts at 3, so the visible children 2 and 3 get "star_Player" and child 4 keeps its
		// sprite.
		for(int i=starContainer.transform.childCount - 1 - (newEvolutionCard.topStar - newEvolutionCard.star);i >= 0;i --){
			starContainer.transform.GetChild(i).GetComponent<UISprite>().spriteName = "star_Player";
		}
	}
	
	public void RefreshCard(GameObject playerRow, int rowIndex){
		// The row's first child is filled, so the rename to the card id lands on that child.
		RefreshCardByCardId(playerRow.transform.GetChild(0).gameObject, correctCardIDs[rowIndex]);
	}
	public void Refresh(){
		correctCardIDs.Clear();
		// Destroy takes effect after the frame, so DetachChildren is what frees the children from
		// this transform at once.
		for(int i = 0; i < transform.childCount; i++)
		{
			GameObject.Destroy(transform.GetChild(i).gameObject);
		}
		transform.DetachChildren();
		
		EvolutionListWrapContent wrapScript = this.gameObject.GetComponent<EvolutionListWrapContent>();
		// The wrap script is removed now and added again below only if the new list is long
		// enough.
		DestroyImmediate(wrapScript);
		
		Card selectedCard = ServiceFactory.SharedFactory.GetCardService().GetDefaultCard();
		int number 			= 	ServiceFactory.SharedFactory.GetLineUpService().GetTeamNumber();
		IList<Card> cards = 	ServiceFactory.SharedFactory.GetCardService().GetAllCards();
		int[] lineUpContinous = ServiceFactory.SharedFactory.GetLineUpService().GetContinuousLineUp();
		
		correctCardIDs = ServiceFactory.SharedFactory.GetCardService().GetEvolutionCardIds(selectedCard, false);
		// Moves the first selected card's id to the front by shifting earlier ids right; [7,9,12]
		// with 12 selected becomes [7,7,9] and then [12,7,9].
		if(GeneralControler.selectCards.Count > 0){
			int rememberEvo = 0;
			for(int i = 0; i < correctCardIDs.Count; i++){
				if(correctCardIDs[i] == GeneralControler.selectCards[0].id){
					// Need to switch
					rememberEvo = correctCardIDs[i];
					for(int j = i - 1; j >= 0; j--){
						correctCardIDs[j + 1] = correctCardIDs[j];
					}
					correctCardIDs[0] = rememberEvo;
				}
			}
		}
		// Only 8 rows to show
		int incrementRowIndex = 0;
		// The row count is capped at 8, each row 100 units below the last.
		for(int index = 0; index < (correctCardIDs.Count > 8 ? 8 : correctCardIDs.Count); index++){
			GameObject playerRow = (GameObject)Instantiate(Resources.Load("UI/Homepage/PlayerRow"));
			
			playerRow.transform.parent=transform;
			playerRow.transform.localScale=new Vector3(1,1,1);
			playerRow.transform.localPosition = new Vector3(0,-incrementRowIndex*100,-50.5f);
			
			
			RefreshCard(playerRow, incrementRowIndex);
			incrementRowIndex ++;
		}
		
		StartCoroutine(AdjustScollView());
		
		// The wrap script's itemSize of 100 matches the row spacing, and minIndex -(Count-1) to
		// maxIndex 0 spans every id, not just the rows that were built.
		if(incrementRowIndex > 6){
			wrapScript = this.gameObject.AddComponent<EvolutionListWrapContent>();
			wrapScript.itemSize = 100;
			wrapScript.minIndex = - (correctCardIDs.Count - 1);
			wrapScript.maxIndex = 0;
		}
	}
	
	private IEnumerator AdjustScollView(){
		// Waits one frame, then resets the scroll view after the new rows exist.
		yield return null;
		transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	public void EvolutionListRefresh(){
		Refresh();
	}
}
