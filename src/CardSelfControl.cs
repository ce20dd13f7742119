using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Small card cell of the player bag, the team list and the event pages. Child 3 is the level,
/// child 4 the frame, child 5 the icon; children 6 to 9 mark the team, the selected card, a card
/// chosen as food and a card that can't be fed; child 13 is the empty-slot cover (PlayerPageBag).
/// </summary>
public class CardSelfControl : MonoBehaviour
{
	public int cardId = -1;
	public CardStatus cardStatus = CardStatus.NORMAL;

	public void CardSelfRenewal(int cardId, CardStatus cardStatus)
	{
		CardSelfRenewal(ServiceFactory.SharedFactory.GetCardService().GetCard(cardId), cardStatus);
	}

	public void CardSelfRenewal(Card card, CardStatus cardStatus)
	{
		this.cardId = card.id;
		this.cardStatus = cardStatus;
		JsonData characters = PlayerDataProvider.getPlayers();

		transform.GetChild(3).GetComponent<UILabel>().text = "Lv." + card.level;
		transform.GetChild(4).GetComponent<UISprite>().spriteName = "kuang_" + FrameColor(card.topStar);
		transform.GetChild(5).GetComponent<UISprite>().spriteName = characters[card.characterId]["image"].ToString();

		bool inTeam = cardStatus == CardStatus.NORMAL_TEAM || cardStatus == CardStatus.NORMAL_TEAM_SELECTED
			|| cardStatus == CardStatus.UPGRADE_TEAM || cardStatus == CardStatus.UPGRADE_TEAM_SELECTED;
		bool selected = cardStatus == CardStatus.NORMAL_SELECTED || cardStatus == CardStatus.NORMAL_TEAM_SELECTED
			|| cardStatus == CardStatus.UPGRADE_SELECTED || cardStatus == CardStatus.UPGRADE_TEAM_SELECTED;
		transform.GetChild(6).gameObject.SetActive(inTeam);
		transform.GetChild(7).gameObject.SetActive(selected);
		// Only a card open to choosing shows the food tick, and only while it is chosen.
		transform.GetChild(8).gameObject.SetActive(cardStatus == CardStatus.UPGRADE_CHOSE_CANCEL && ChosenCard() != null);
		// Team cards can't be fed, so they are covered in the upgrade view.
		transform.GetChild(9).gameObject.SetActive(cardStatus == CardStatus.UPGRADE_TEAM);
	}

	/// <summary>
	/// In the normal view the card becomes the default card; in the upgrade view a card open to
	/// choosing is added to or taken from the food cards. The evolution view picks through its
	/// own list.
	/// </summary>
	public void ClickThis()
	{
		if (GeneralControler.bagStatus == BagStatus.NORMAL)
		{
			ServiceFactory.SharedFactory.GetCardService().SetDefaultCard(cardId);
			// Clears the marker on the card chosen before, if it is still shown.
			int lastId = GeneralControler.lastSelectCardID;
			if (lastId != cardId && lastId != -1 && PlayerPageBag.IdToGameObject != null && PlayerPageBag.IdToGameObject.ContainsKey(lastId))
			{
				PlayerPageBag.ChangeCardStatus(lastId, InTeam(lastId) ? CardStatus.NORMAL_TEAM : CardStatus.NORMAL);
			}
			CardSelfRenewal(cardId, InTeam(cardId) ? CardStatus.NORMAL_TEAM_SELECTED : CardStatus.NORMAL_SELECTED);
			GeneralControler.lastSelectCardID = cardId;
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPDATE_INFORMATION);
		}
		else if (GeneralControler.bagStatus == BagStatus.UPGRADE && cardStatus == CardStatus.UPGRADE_CHOSE_CANCEL)
		{
			Card chosen = ChosenCard();
			if (chosen != null)
			{
				GeneralControler.selectCards.Remove(chosen);
			}
			else
			{
				GeneralControler.selectCards.Add(ServiceFactory.SharedFactory.GetCardService().GetCard(cardId));
			}
			CardSelfRenewal(cardId, cardStatus);
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_UPGRADE_PRICE);
		}
	}

	private Card ChosenCard()
	{
		foreach (Card card in GeneralControler.selectCards)
		{
			if (card.id == cardId)
			{
				return card;
			}
		}
		return null;
	}

	private static bool InTeam(int id)
	{
		return ServiceFactory.SharedFactory.GetLineUpService().isInLineup(id);
	}

	private static string FrameColor(int topStar)
	{
		if (topStar == 3)
			return "lv";
		if (topStar == 4)
			return "lan";
		if (topStar == 5)
			return "zi";
		return "bai";
	}
}
