/*
 * Fills rows already placed under this object with the stamina catalogue once, at start: child i
 * receives entry i's numbers.
 */
using UnityEngine;
using System.Collections;

public class MarketStaminaStaticDisplay : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		IList MarketToolDataList = MarketStaminaDataProvider.GetMarketStaminalistDatas ();

		// This object needs at least as many children as there are catalogue entries, because
		// GetChild throws for an index past the last child.
		for (int i =0 ; i< MarketToolDataList.Count; i++ )
		{
			// The as cast yields null if an element isn't a MarketStaminaData.
			MarketStaminaData CurrentMarketToolData = MarketToolDataList[i] as MarketStaminaData ;

			GameObject CurrentToolRow = this.transform.GetChild(i).gameObject ;

			GameObject CurrentIcon = CurrentToolRow.transform.GetChild(0).GetChild(0).gameObject;
			GameObject CurrentPrice = CurrentToolRow.transform.GetChild(0).GetChild(1).gameObject;
			UILabel icon = CurrentIcon.GetComponent<UILabel> ();
			icon.text = CurrentMarketToolData.price.ToString ();
			UILabel price = CurrentPrice.GetComponent<UILabel> ();
			price.text = "" + CurrentMarketToolData.value;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
