/*
 * Registers in Awake for the screen-adjust notification, and rescales this object uniformly when
 * the screen aspect differs from a 640x1136 layout.
 */
using UnityEngine;

public class KeepAspectRatioScaler : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_ADJUST_SCREEN);
	}
	
	private void AdjustScreen() {
		float screenAspect = (Screen.width * 1f) / Screen.height;
		float original = (640f * 1f) / 1136f;
		
		if (screenAspect != original) {
			float scale = (screenAspect / original);
			this.transform.localScale = new Vector3(scale, scale, scale);
			// On a 768x1024 screen the scale is 0.75 / 0.563, about 1.33, which moves y by -(0.33
			// * 568), about -188.
			float scaledOffsetY = -(scale - 1) * 1136/2;
			this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y + scaledOffsetY, this.transform.localPosition.z);
		} 
	}
	
}
