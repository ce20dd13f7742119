/*
 * Each frame, shows the confirm button and its price label while at least one card is selected and
 * hides both when none is; while the DownPanelControl on this object is not active, neither is
 * changed.
 */
using UnityEngine;

public class ConfirmButtonControl : MonoBehaviour {
	
	private GameObject confirmButton;
	private GameObject priceLabel;
	
	private bool downloadPanelStuats;
	
	private DownPanelControl downPanel;
	
	// Use this for initialization
	void Start () {
		confirmButton = transform.GetChild(0).GetChild(1).gameObject;
		priceLabel = transform.GetChild(0).GetChild(3).GetChild(0).gameObject;
		
		downPanel = transform.GetComponent<DownPanelControl>();
	}
	
	// Update is called once per frame
	void Update () {
		// Each branch also checks the button's current state, so SetActive runs only when the
		// selection crosses between empty and non-empty.
		if(GeneralControler.selectCards.Count == 0 && (confirmButton.activeSelf && downPanel.active)){
			confirmButton.SetActive(false);
			priceLabel.SetActive(false);
		}else if(GeneralControler.selectCards.Count > 0 && (!confirmButton.activeSelf && downPanel.active)){
			confirmButton.SetActive(true);
			priceLabel.SetActive(true);
		}
	}
}
