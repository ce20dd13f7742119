/*
 * Controls one pet entry whose GameObject name holds its numeric pet id. OnClick shows the marker
 * on child 4, makes the pet the default and posts a refresh. It then clears the marker of the
 * entry stored in the shared GeneralControler.lastSelectPetID, where -1 means none, and stores
 * this id. PetSelfRenewal sets the image and rank sprites from the pet's data.
 */
using UnityEngine;

public class PetSelfControl : MonoBehaviour
{

	// Use this for initialization
	void Start () 
    {
	
	}

    public void OnClick()
    {
        int ID = int.Parse(gameObject.name);
        transform.GetChild(4).gameObject.SetActive(true);
        ServiceFactory.SharedFactory.GetPetDataService().SetDefaultPet(ID);
 
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_REFRESH_INFO);

        // The previous entry is cleared only when it differs from this one and is still registered
        // in PetPageBag.IdToGameObject.
        if (GeneralControler.lastSelectPetID != ID && GeneralControler.lastSelectPetID != -1 && PetPageBag.IdToGameObject.ContainsKey(GeneralControler.lastSelectPetID))
            PetPageBag.IdToGameObject[GeneralControler.lastSelectPetID].GetComponent<PetSelfControl>().DisOnClick();

        GeneralControler.lastSelectPetID = ID;
    }

    public void DisOnClick()
    {
        transform.GetChild(4).gameObject.SetActive(false);
    }

    public void PetSelfRenewal(int petID)
    {
        int ID = int.Parse(gameObject.name);
        // A petID other than -1 overrides the id taken from the object name.
        if (petID != ID && petID != -1)
        {
            ID = petID;
            Debug.LogWarning("petId Changed!");
        }

        Pet wpet = ServiceFactory.SharedFactory.GetPetDataService().GetPet(ID);
        transform.GetChild(1).GetComponent<UISprite>().spriteName = wpet.image;

        string wrank = null;
        // Quality 1 to 4 maps to ranks C, B, A and S; any other value logs an error and leaves the
        // rank null.
        if (wpet.quality == 1)
            wrank = "C";
        else if (wpet.quality == 2)
            wrank = "B";
        else if (wpet.quality == 3)
            wrank = "A";
        else if (wpet.quality == 4)
            wrank = "S";
        else
            Debug.LogError(wpet.quality + " Out of range");
        transform.GetChild(2).GetComponent<UISprite>().spriteName = "chongwutujian_" + wrank;

    }
}
