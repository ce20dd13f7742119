/*
 * Backs the player wiki page. Start caches the list container three levels below this object.
 * RefreshOwnerData walks every card from the card service, maps each card's character id to a tag
 * key and reads its top star count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PlayerWikiController : MonoBehaviour
{
	private GameObject wikiListContioner;

	//tags
	private string ZHANG_YU_KEY ="ZHANG_YU_KEY";
	private string NEMO_KEY ="NEMO_KEY";
	private string HE_TUN_KEY ="HE_TUN_KEY";
	private string SHA_YU_KEY ="SHA_YU_KEY";
	private string HAI_XING_KEY ="HAI_XING_KEY";




	// Use this for initialization
	void Start ()
	{
		wikiListContioner = this.transform.GetChild (0).GetChild (0).GetChild (0).gameObject;
	}
	
	public void RefreshOwnerData ()
	{
		IList<Card> allCards = new  List<Card> ();
		allCards = ServiceFactory.SharedFactory.GetCardService ().GetAllCards ();

		for (int i=0; i< allCards.Count; i++) {

			string characterIdTag = "";

			// Ids 0 to 3 map to their own keys. Any other id, including a negative one, falls
			// through to HAI_XING_KEY.
			if (allCards [i].characterId == 0) {
				characterIdTag = ZHANG_YU_KEY;
			} else if (allCards [i].characterId == 1) {
				characterIdTag = NEMO_KEY; 
			} else if (allCards [i].characterId == 2) {
				characterIdTag = HE_TUN_KEY;
			} else if (allCards [i].characterId == 3) {
				characterIdTag = SHA_YU_KEY;
			} else {
				characterIdTag = HAI_XING_KEY;
			}

			int topStar = allCards [i].topStar;
		}
	}

	public void RefreshWikiPage ()
	{

	}

}
