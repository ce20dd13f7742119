/*
 * Sets local x to half of 640 scaled by the aspect ratio, minus 114; x stays unchanged at the
 * exact reference ratio. At a ratio of 0.75, x becomes 852/2 - 114 = 312.
 */
using UnityEngine;

public class FixScreenXproportionNew : MonoBehaviour {
	// Use this for initialization
	void Start () {
		float uiCenterPos = 114;
		//640:1136
		float hStandard  = 0.5633803f;
		//当前屏幕宽高比
		float hSize = Screen.width * 1.0f / Screen.height;
		//修改屏幕左边界
		float leftWidth = 640 * (hSize / hStandard);
		float posX = transform.localPosition.x;
		if (hSize != hStandard){
			posX = leftWidth /2 - uiCenterPos;
		}

		transform.localPosition = new Vector3(posX, transform.localPosition.y, transform.localPosition.z);
	}
}
