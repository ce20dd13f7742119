/*
 * Swaps market pages under this object when navigation show and hide notifications arrive for five
 * markets: coin, diamond, stamina, card and pet. Start registers each name by joining the show or
 * hide prefix with the step's enum name. Each Show handler clears the existing children and loads
 * the matching page prefab from Resources. Each Hide handler destroys child 0. After a Show, the
 * new page is the only child, so child 0 is that page.
 */
using UnityEngine;

public class MarketActiveControler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.COIN_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.COIN_MARKET.ToString());
		
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.DIAMOND_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.DIAMOND_MARKET.ToString());

		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.STAMINA_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.STAMINA_MARKET.ToString());

		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.CARD_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.CARD_MARKET.ToString());

        NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.PET_MARKET.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.PET_MARKET.ToString());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UiNavigationShowCOIN_MARKET(){
        // Destroy is deferred, so this loop sees a stable childCount and marks every child.
        // DetachChildren then unparents them at once, so the new page is added alone at index 0,
        // where the Hide handler looks for it.
        if(this.transform.childCount>0){
			for(int i = 0;i<this.transform.childCount;i++){
					Destroy(this.transform.GetChild(i).gameObject);
			}
			this.transform.DetachChildren();
		}
		GameObject marketCoinContainer = Instantiate(Resources.Load("PagePrefab/MarketCoinContainer")) as GameObject;
		// Assigning the parent keeps the page's world scale and position. Local scale and position
		// are therefore reset, which puts the page at this object's origin at unit scale.
		marketCoinContainer.transform.parent = this.transform;
		marketCoinContainer.transform.localScale = Vector3.one;
		marketCoinContainer.transform.localPosition = Vector3.zero;
		marketCoinContainer.transform.GetChild(0).gameObject.SetActive(true);
	}
	/// <summary>
	/// GetChild(0) throws when there are no children, so this handler requires a page that a Show
	/// has already added.
	/// </summary>
	public void UiNavigationHideCOIN_MARKET(){
		Destroy(this.transform.GetChild(0).gameObject);
	}
	/// <summary>
	/// Same clear-and-load steps as the coin page, using the diamond container prefab.
	/// </summary>
	public void UiNavigationShowDIAMOND_MARKET(){
        if (this.transform.childCount>0){
			for(int i = 0;i<this.transform.childCount;i++){
				Destroy(this.transform.GetChild(i).gameObject);
			}
			this.transform.DetachChildren();
		}
		GameObject marketDiamondContainer = Instantiate(Resources.Load("PagePrefab/MarketDiamondContainer")) as GameObject;
		marketDiamondContainer.transform.parent = this.transform;
		marketDiamondContainer.transform.localScale = Vector3.one;
		marketDiamondContainer.transform.localPosition = Vector3.zero;
		marketDiamondContainer.transform.GetChild(0).gameObject.SetActive(true);
	}
	public void UiNavigationHideDIAMOND_MARKET(){
		Destroy(this.transform.GetChild(0).gameObject);
	}

	/// <summary>
	/// Same steps as the coin page, using the stamina container prefab.
	/// </summary>
	public void UiNavigationShowSTAMINA_MARKET(){
        if (this.transform.childCount>0) {
			for(int i = 0;i<this.transform.childCount;i++){
				Destroy(this.transform.GetChild(i).gameObject);
			}
			this.transform.DetachChildren();
		}
		GameObject marketStaminaContainer = Instantiate(Resources.Load("PagePrefab/MarketStaminaContainer")) as GameObject;
		marketStaminaContainer.transform.parent = this.transform;
		marketStaminaContainer.transform.localScale = Vector3.one;
		marketStaminaContainer.transform.localPosition = Vector3.zero;
		marketStaminaContainer.transform.GetChild(0).gameObject.SetActive(true);
	}
	public void UiNavigationHideSTAMINA_MARKET(){
		Destroy(this.transform.GetChild(0).gameObject);
	}
    /// <summary>
    /// Same steps as the coin page, using the card container prefab.
    /// </summary>
    public void UiNavigationShowCARD_MARKET(){
        if (this.transform.childCount>0) {
			for(int i = 0;i<this.transform.childCount;i++){
				Destroy(this.transform.GetChild(i).gameObject);
			}
			this.transform.DetachChildren();
		}
		GameObject marketCardContainer = Instantiate(Resources.Load("PagePrefab/MarketCardContainer")) as GameObject;
		marketCardContainer.transform.parent = this.transform;
		marketCardContainer.transform.localScale = Vector3.one;
		marketCardContainer.transform.localPosition = Vector3.zero;
		marketCardContainer.transform.GetChild(0).gameObject.SetActive(true);
	}
	public void UiNavigationHideCARD_MARKET(){
		Destroy(this.transform.GetChild(0).gameObject);
	}
	/// <summary>
	/// Same steps as the coin page, using the pet container prefab.
	/// </summary>
	public void UiNavigationShowPET_MARKET(){
        if(this.transform.childCount>0){
			for(int i = 0;i<this.transform.childCount;i++){
				Destroy(this.transform.GetChild(i).gameObject);
			}
			this.transform.DetachChildren() ;
		}
		GameObject marketPetContainer = Instantiate(Resources.Load("PagePrefab/MarketPetContainer")) as GameObject;
		marketPetContainer.transform.parent = this.transform;
		marketPetContainer.transform.localScale = Vector3.one;
		marketPetContainer.transform.localPosition = Vector3.zero;
		marketPetContainer.transform.GetChild(0).gameObject.SetActive(true);
	}
	public void UiNavigationHidePET_MARKET(){
		Destroy(this.transform.GetChild(0).gameObject);
	}
}
