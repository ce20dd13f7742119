/*
 * Fills one pet book entry from the pet data service and, when clicked, posts a notification
 * carrying that pet's id so another page can show it. RefreshBookData must run first so that PetID
 * is set.
 */
using UnityEngine;
using System.Collections;

public class PetBookSelfControl : MonoBehaviour {
	public int PetID;
	public bool isCanClick = true;
	// Use this for initialization
	void Start () {
	
	}

	public void RefreshBookData(int InputId)
	{
		PetID = InputId;
		Pet tmpPet = ServiceFactory.SharedFactory.GetPetDataService().GetPet(PetID);
		transform.GetChild(5).GetComponent<UILabel>().text = tmpPet.name;
		transform.GetChild(1).GetComponent<UISprite>().spriteName = tmpPet.image;
		int index = tmpPet.quality;
		// Quality 1 to 4 picks the suffix C, B, A or S, so quality 3 gives chongwutujian_A; any
		// other value leaves the bare prefix.
		string qualityStr = "chongwutujian_";

		if(index == 1)
		{
			qualityStr += "C";
		}
		
		else if(index == 2)
		{
			qualityStr += "B";
			
		}
		
		else if(index == 3)
		{
			qualityStr += "A";
		}
		
		else if(index == 4)
		{
			qualityStr += "S";
		}

		transform.GetChild(2).GetComponent<UISprite>().spriteName = qualityStr;
	}

	public void ClickThis()
	{
		if(!isCanClick)
			return;
		Hashtable args = new Hashtable();
		args.Add("PetID",PetID);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_BOOK_ACTIVE_SHOW,args);
	}
}
