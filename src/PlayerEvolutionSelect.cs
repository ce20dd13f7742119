/*
 * Handles a click on a card in the evolution bag. The card id is read from the parent's name and
 * posted for the big-card refresh. The card is then stored as the first selected card, replacing
 * any earlier choice, and the object five levels up is hidden.
 */
using System.Collections;
using UnityEngine;

public class PlayerEvolutionSelect : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Clicked()
	{
		int cardId = int.Parse(transform.parent.name);
		System.Collections.Hashtable parmas = new Hashtable();
		parmas.Add("cardID", cardId);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_EVOLUTION_BIG_CARD, parmas);
		Card card = ServiceFactory.SharedFactory.GetCardService().GetCard(cardId);
		if(GeneralControler.selectCards.Count != 0)
		{
			GeneralControler.selectCards[0] = card;
		}
		else
		{
			GeneralControler.selectCards.Add(card);
		}

		GameObject bag = transform.parent.parent.parent.parent.parent.gameObject;

		bag.SetActive(false);

		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.INGAME_REFRESH_START_EFFECT);

	}
}
