using UnityEngine;

/// <summary>
/// Moves the character pages on rolePanel back one page on click.
/// </summary>
public class SideSlipPrevButton : MonoBehaviour
{
	public GameObject rolePanel;

	private UIStageItemMove uiStageItemMoveScript;
	// Use this for initialization
	void Start ()
	{
		uiStageItemMoveScript = rolePanel.GetComponent<UIStageItemMove> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	private void OnClick ()
	{
		uiStageItemMoveScript.prevPage ();	
	}
}
