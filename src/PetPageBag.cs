/*
 * Lays out the owned pets as a two-column grid of cards, pads the grid to ten slots with locked
 * placeholder cards, and scrolls so the in-use pet is visible. A refresh notification rebuilds
 * every card and fills the static id-to-card map. The first-card notification then uses that map
 * to click the in-use pet's card, or else the first card. Both notifications are registered in
 * Awake, so they are heard right after the page is instantiated.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class PetPageBag : MonoBehaviour 
{
	/// <summary>
	/// Static, so the map is shared by every instance. It is rebuilt in Awake and cleared on each
	/// refresh, and Add throws if two owned pets share an id.
	/// </summary>
	public static Dictionary<int, GameObject> IdToGameObject;
	int lineNumber = 2;
	float intervalX = 94.5f;
	float intervalY = 97.5f;
	Vector3 initialPosition = new Vector3(-50, 169, 0);
	/// <summary>
	/// Grid index of the in-use pet; it keeps its previous value when no owned pet is in use.
	/// </summary>
	int usedPetIndex = 0;
	UIPanel scrollPanel;
	GameObject srollGameobj;

	void Awake()
	{
		IdToGameObject = new Dictionary<int, GameObject>();
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_PET_REFRESH_BAG);
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_CLICK_ACTIVE_FIRST_CARD);
	}

	void Start()
	{

	}

	public void RefreshPetBag()
	{
		IList<Pet> tmpPet = ServiceFactory.SharedFactory.GetPetDataService().GetAllPets();
		IdToGameObject.Clear();
		int tmpUsedId = -1;

		if(transform.childCount > 0)
		{
			for(int i = 0;i < transform.childCount;i++)
			{
				Destroy(transform.GetChild(i).gameObject);
			}
			// Destroy only takes effect at the end of the frame, so detaching empties the child
			// list now and the new cards become children 0 onward.
			transform.DetachChildren();
		}

		if(ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet() != null)
		{
			tmpUsedId = ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet().id;
		}
		IList<Pet> tmpPetGotten = new List<Pet>();
		for(int i = 0;i < tmpPet.Count;i++)
		{
			if(tmpPet[i].owned == true)
				tmpPetGotten.Add(tmpPet[i]);
		}
		for(int i = 0; i < tmpPetGotten.Count;i++)
		{
			//实例化宠物按钮panel
			GameObject tmpUiObj = (GameObject)Instantiate(Resources.Load("UI/Pet/PetCard")) as GameObject;
			
			//更改宠物按钮panel位置
			tmpUiObj.transform.parent = transform;
			tmpUiObj.transform.localScale = Vector3.one;
			// Two cards per row: index 3 gives row 1, column 1, placed at (-50 + 94.5, 169 - 97.5)
			// = (44.5, 71.5).
			int row = i / lineNumber;
			int column = i % lineNumber;
			tmpUiObj.transform.localPosition = new Vector3(initialPosition.x + intervalX * column,
			                                               initialPosition.y - intervalY * row,
			                                               initialPosition.z);
			
			//更新宠物按钮panel上内容
			tmpUiObj.name = tmpPetGotten[i].id.ToString();
			if(tmpUsedId == tmpPetGotten[i].id)
			{
				tmpUiObj.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
				tmpUiObj.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
				tmpUiObj.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
				tmpUiObj.transform.GetChild(3).gameObject.SetActive(true);
				usedPetIndex = i;
			}
			tmpUiObj.GetComponent<PetSelfControl>().PetSelfRenewal(tmpPetGotten[i].id);
			
			IdToGameObject.Add(tmpPetGotten[i].id, tmpUiObj);
		}
		// Placeholders fill the slots up to index 9, and none are added when ten or more pets are
		// owned. Their click and pet components are removed, so tapping them does nothing.
		for(int i = tmpPetGotten.Count;i < 10;i++)
		{
			//实例化宠物按钮panel
			GameObject tmpUiObj = (GameObject)Instantiate(Resources.Load("UI/Pet/PetCard")) as GameObject;
			
			//更改宠物按钮panel位置
			tmpUiObj.transform.parent = transform;
			tmpUiObj.transform.localScale = Vector3.one;
			int row = i / lineNumber;
			int column = i % lineNumber;
			tmpUiObj.transform.localPosition = new Vector3(initialPosition.x + intervalX * column,
			                                               initialPosition.y - intervalY * row,
			                                               initialPosition.z);
			Destroy(tmpUiObj.transform.GetComponent<tk2dUIItem>());
			Destroy(tmpUiObj.transform.GetComponent<PetSelfControl>());
			
			tmpUiObj.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
			tmpUiObj.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
			tmpUiObj.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
			
			tmpUiObj.transform.GetChild(1).gameObject.SetActive(false);
			tmpUiObj.transform.GetChild(2).gameObject.SetActive(false);
			tmpUiObj.transform.GetChild(3).gameObject.SetActive(false);
			tmpUiObj.transform.GetChild(4).gameObject.SetActive(false);
		}
		RefreshScrollViewPosition(tmpPetGotten.Count);
	}

	public void ClickActiveFirstCard()
	{

		if(ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet() != null)
		{
			// The in-use pet must be among the owned cards, otherwise this lookup throws.
			PetPageBag.IdToGameObject[ServiceFactory.SharedFactory.GetPetDataService().GetUsedPet().id].GetComponent<PetSelfControl>().OnClick();
		}
		else
			transform.GetChild(0).GetComponent<PetSelfControl>().OnClick();
	}

	void RefreshScrollViewPosition(int actualPetsCount)
	{
		srollGameobj = transform.parent.gameObject;
		scrollPanel = srollGameobj.GetComponent<UIPanel>();


		// Scrolls only when the in-use pet sits beyond the first ten slots. Example: index 12 with
		// 25 owned pets gives 25 - 21 = 4, so the index becomes 2, rowCount 6 and delta 97.5 * 6 -
		// 40 = 545. With 15 owned pets the else branch gives 14 / 2 - 4 = 3 rows and a delta of
		// 252.5. The panel moves up by delta while its clip offset moves down by the same amount.
		if(usedPetIndex > 9)
		{
			if(actualPetsCount - (usedPetIndex+9) >= 0)
			{
				usedPetIndex = usedPetIndex-10;
				int rowCount = (usedPetIndex / 2) + 5;
				float delta = intervalY * rowCount - 40;
				srollGameobj.transform.localPosition += new Vector3 (0, delta, 0);
				scrollPanel.clipOffset += new Vector2 (0, -delta);
			}
			else
			{
				int newRowCount = (actualPetsCount-1) / 2 - 4;
				float delta = intervalY * newRowCount - 40;
				srollGameobj.transform.localPosition += new Vector3 (0, delta, 0);
				scrollPanel.clipOffset += new Vector2 (0, -delta);
			}

		}
	}
}
