/*
 * Clears the current evolution selection when clicked: tells listeners to show no big card,
 * empties the shared selection, hides an ancestor panel and asks for the start effect to refresh.
 */
using UnityEngine;
using System.Collections;

public class PlayerEvolutionDisSelect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Clicked(){
		int playerRowIndex = int.Parse(transform.parent.name);
		Hashtable tab = new Hashtable();
		// The -1 card id goes to observers of the big-card refresh in place of a real card.
		tab["cardID"] = -1;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_REFRESH_EVOLUTION_BIG_CARD, tab);
		GeneralControler.selectCards.Clear();
		// The object five parents up is hidden, and with it this control.
		transform.parent.parent.parent.parent.parent.gameObject.SetActive(false);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REFRESH_START_EFFECT);
	}
}
