/*
 * Loads the tool catalogue from a text resource on the first request and caches it in static
 * fields. Later calls return the same list without reading the resource again.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Collections.Generic;

public class MarketToolDataProvider : MonoBehaviour 
{
	private static IList<MarketToolData> marketToolDataList;
	private static TextAsset marketToolDataListText;
	
	public static IList<MarketToolData> GetAllMarketToolData()
	{
		// The cached list is shared, so a caller that changes it changes it for every later
		// caller.
		if (marketToolDataList != null)
			return marketToolDataList;
		marketToolDataList = new List<MarketToolData> ();
		marketToolDataListText = (TextAsset)Resources.Load ("MarketToolDataList");
		string[] s = marketToolDataListText.text.Split ('\n');
		// Starting at index 2 skips two header lines, and the first blank line ends parsing, so
		// any rows after it are ignored.
		for (int i = 2; i < s.Length; i ++)
		{
			if (s[i].Trim().Length==0)
				break;

			// Splitting on both tabs and spaces means no field can contain either. After
			// DeleteBlank a row needs seven entries, in the order id, name, desc, costType, price,
			// limitCount, icon. Fewer entries throw an index error, and a non-integer sixth entry
			// makes int.Parse throw.
			string[] currentMapInfo =s[i].Split('\t',' ');
			currentMapInfo = DeleteStringBlank.DeleteBlank(currentMapInfo);

			MarketToolData singleMarketToolData = new MarketToolData();
			singleMarketToolData.id = currentMapInfo[0];
			singleMarketToolData.name = currentMapInfo[1];
			singleMarketToolData.desc = currentMapInfo[2];
			singleMarketToolData.costType = currentMapInfo[3];
			singleMarketToolData.price = currentMapInfo[4];
			singleMarketToolData.limitCount = int.Parse(currentMapInfo[5]);
			singleMarketToolData.icon = currentMapInfo[6];

			marketToolDataList.Add (singleMarketToolData);
		}
		return marketToolDataList;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
