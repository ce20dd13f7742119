/*
 * Rebuilds the tool-upgrade page from a prefab each time it is shown and destroys it when hidden.
 * Start subscribes to the page's navigation show and hide notifications. Showing clears old
 * children, instantiates ToolUpgradeContainer here, names each tool entry by its position ("0",
 * "1", ...) and posts UI_TOOL_SELF_RENEWAL.
 */
using UnityEngine;

public class ToolUpgradeController : MonoBehaviour {
	private GameObject toolList;
	private GameObject toolUpgradeController;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_SHOW + NavigationStep.TOOL_UPGRADE_PAGE.ToString());
		NotificationCenter.DefaultCenter.AddObserver(this, NavigationController.UI_NAVIGATION_HIDE + NavigationStep.TOOL_UPGRADE_PAGE.ToString());
        
	}
	public void InitializeData()
    {
        // The tool list is the first child, three levels down, of the container at child index 0.
        toolList = transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
        toolUpgradeController = transform.GetChild(0).gameObject;

        for (int i = 0; i < toolList.transform.childCount; i++)
        {
            toolList.transform.GetChild(i).gameObject.name = i.ToString();
        }
    }
    public void UiNavigationShowTOOL_UPGRADE_PAGE()
    {
        if (transform.childCount > 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
            // Destroy only takes effect at frame end, so detaching now leaves the new container at
            // child index 0 for InitializeData.
            transform.DetachChildren();
        }
        GameObject gameObject = Instantiate(Resources.Load("PagePrefab/ToolUpgradeContainer")) as GameObject;
        // Assigning transform.parent keeps the world transform, so local scale and position are
        // reset afterward.
        gameObject.transform.parent = transform;
        gameObject.transform.localScale = Vector3.one;
        gameObject.transform.localPosition = Vector3.zero;
       
        InitializeData();
        NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_TOOL_SELF_RENEWAL);
    }
    public void UiNavigationHideTOOL_UPGRADE_PAGE()
    {
        // Expects the container created by the show handler at child index 0.
        Destroy(transform.GetChild(0).gameObject);
       
    }
}
