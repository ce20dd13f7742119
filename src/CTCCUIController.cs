/*
 * Forwards About and More clicks to the shared SDK instance and shows the first child on start.
 */
using UnityEngine;

public class CTCCUIController : MonoBehaviour {
	// Use this for initialization
	void Start () {
		transform.GetChild(0).gameObject.SetActive(true);
	}
	
	public void AboutClick(){
		CTCCSDK.SharedCTCCSDK.AboutClick();
	}
	
	public void MoreClick(){
		CTCCSDK.SharedCTCCSDK.MoreClick();
	}
}
