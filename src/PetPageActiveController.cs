/*
 * Builds the pet page when the navigation layer shows it and tears it down when it is hidden.
 * Showing instantiates the container under this object, then posts two notifications whose order
 * matters: the bag refresh builds the card lookup that the first-card click relies on.
 */
using UnityEngine;

public class PetPageActiveController : MonoBehaviour 
{
    private GameObject PetPageController;
	// Use this for initialization
	void Start () 
    {
        NotificationCenter.DefaultCenter.AddObserver(this,NavigationController.UI_NAVIGATION_SHOW + NavigationStep.PET_PAGE.ToString());
        NotificationCenter.DefaultCenter.AddObserver(this,NavigationController.UI_NAVIGATION_HIDE + NavigationStep.PET_PAGE.ToString());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UiNavigationShowPET_PAGE()
    {
        GameObject UiObj = Instantiate(Resources.Load("PagePrefab/PetPageContainer")) as GameObject;
        UiObj.transform.parent = transform;
        UiObj.transform.localScale = Vector3.one;
        UiObj.transform.localPosition = Vector3.zero;
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_PET_REFRESH_BAG);
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_CLICK_ACTIVE_FIRST_CARD);
    }

    public void UiNavigationHidePET_PAGE()
    {
        // Assumes the container is this object's first child.
        Destroy(transform.GetChild(0).gameObject);
    }
}
