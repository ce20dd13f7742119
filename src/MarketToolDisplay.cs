/*
 * Builds the tool shop list at start. For each catalogue entry it instantiates the UI/MarketTool
 * prefab, fills in the row's icon, price, name and description, and parents the row under this
 * object, whose UIGrid then repositions it. It also shows or hides the parent's first child,
 * depending on whether the tool service reports an active box, and writes that box's desc into the
 * child's label.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MarketToolDisplay : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		IList<MarketToolData> MarketToolDataList = MarketToolDataProvider.GetAllMarketToolData ();

		for (int i =0 ; i< MarketToolDataList.Count; i++ )
		{
			MarketToolData CurrentMarketToolData = MarketToolDataList[i] ;

			GameObject CurrentToolRow = (GameObject)Instantiate (Resources.Load ("UI/MarketTool"));

			// This check runs once per row; with an empty catalogue it never runs, and the
			// parent's first child keeps its scene state.
			MyseriousBox box = ServiceFactory.SharedFactory.GetToolService ().GetActiveMyseriousBox ();
			if (box == null) 
			{
				this.transform.parent.GetChild (0).gameObject.SetActive (false);
			}
			else
			{
				this.transform.parent.GetChild (0).gameObject.SetActive (true);
				this.transform.parent.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = box.desc;
			}

			GameObject CurrentIcon = CurrentToolRow.transform.GetChild (0).gameObject;
			CurrentIcon.GetComponent<UISprite> ().spriteName = CurrentMarketToolData.icon;

			GameObject CurrentNum = CurrentToolRow.transform.GetChild (1).gameObject;
			// The entry with id t000 hides its count child.
			if (CurrentMarketToolData.id == "t000")
			{
				CurrentNum.SetActive(false);
			}

			// The prefab's child layout is: 0 icon, 1 count, 2 price button whose first child is
			// the label, 3 name, 4 description.
			GameObject CurrentPrice = CurrentToolRow.transform.GetChild (2).GetChild (0).gameObject;
			CurrentPrice.GetComponent<UILabel> ().text = "" + CurrentMarketToolData.price;

			GameObject CurrentName = CurrentToolRow.transform.GetChild (3).gameObject;
			CurrentName.GetComponent<UILabel> ().text = CurrentMarketToolData.name;

			GameObject CurrentDesc = CurrentToolRow.transform.GetChild (4).gameObject;
			CurrentDesc.GetComponent<UILabel> ().text = CurrentMarketToolData.desc;

			CurrentToolRow.gameObject.name = CurrentMarketToolData.id;
			// Setting transform.parent keeps the world scale, so the local scale is reset to 1
			// afterwards.
			CurrentToolRow.transform.parent = this.transform;
			CurrentToolRow.transform.localScale =  new Vector3(1,1,1);

			string type = CurrentMarketToolData.costType;
			UIButton button = CurrentToolRow.transform.GetChild (2).gameObject.GetComponent<UIButton> ();
			
			UIGrid grid = this.gameObject.GetComponent<UIGrid>();
			grid.repositionNow = true;

			// Shifts this object 55 units up per row; for example, four entries move it 220 units
			// above where it started.
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + 55, this.transform.localPosition.z);
		}
	}
	
	// Update is called once per frame
	void Update () {}
}
