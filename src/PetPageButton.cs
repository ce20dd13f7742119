/*
 * Two button handlers ask navigation to open the pet market or the pet book page, each posting its
 * target step under the current-navigation key.
 */
using UnityEngine;
using System.Collections;

public class PetPageButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void PetGotoPetMarket()
	{
		Hashtable ht = new Hashtable();
		ht.Add(NavigationController.CURRENT_NAVIGATION_KEY,NavigationStep.PET_MARKET);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, ht);
	}

	public void PetGotoPetBook()
	{
		Hashtable ht = new Hashtable();
		ht.Add(NavigationController.CURRENT_NAVIGATION_KEY,NavigationStep.PET_BOOK_PAGE);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, ht);
	}
}
