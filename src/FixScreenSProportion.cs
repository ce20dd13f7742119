using UnityEngine;

/// <summary>
/// 将物体自身按x尺寸比例缩放
/// </summary>
public class FixScreenSProportion : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Width over height; 0.5625 is a 9:16 portrait screen.
		float hSize = Screen.width * 1.0f / Screen.height;
		float  hStandard  = 0.5625f;
		if (hSize != hStandard) {
			float scaleX = transform.localScale.x;
			// Scales x by the ratio to that standard, e.g. on 3:4 (0.75) x grows by about 1.33.
			float scaleXResult = (hSize / hStandard) * scaleX * 1.0f;
			transform.localScale = new Vector3(scaleXResult,transform.localScale.y,transform.localScale.z);
		}

		

		

	}

	// Update is called once per frame
	void Update () {

	}
}
