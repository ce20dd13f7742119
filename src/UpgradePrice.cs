/*
 * Updates the upgrade price display on the refresh notification. Child 0 shows the summed feed
 * cost of every selected card, taken from each card's top star and level. Child 1 holds a prompt.
 */
using UnityEngine;

public class UpgradePrice : MonoBehaviour
{

	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_REFRESH_UPGRADE_PRICE);	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void RefreshUpgradePrice ()
	{
		// With no cards selected, the price reads 0 and child 1 asks the player to select
		// materials. Otherwise the prompt is blanked with a single space.
		if (GeneralControler.selectCards.Count == 0) {
			this.transform.GetChild (0).GetComponent<UILabel> ().text = "0";
			this.transform.GetChild (1).GetComponent<UILabel> ().text = "请选择材料";
		} else {
			int totalCoin = 0;
			for (int i=0; i<GeneralControler.selectCards.Count; i++) {
				totalCoin += ServiceFactory.SharedFactory.GetGameDataService ().
					GetCostOfFeedCard (GeneralControler.selectCards [i].topStar, 
					                   GeneralControler.selectCards [i].level);
			}


			this.transform.GetChild (0).GetComponent<UILabel> ().text = totalCoin.ToString ();
			this.transform.GetChild (1).GetComponent<UILabel> ().text = " ";
		}

	}
}
