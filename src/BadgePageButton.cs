using UnityEngine;

public class BadgePageButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Invoked by name from the button, so the parent must carry a BadgePageController.
	/// </summary>
	void BadgePanelHide()
	{
		transform.parent.GetComponent<BadgePageController>().BadgePanelHide();
	}

	void UpgradeBadge()
	{
		transform.parent.GetComponent<BadgePageController>().UpgradeBadge();
	}
}
