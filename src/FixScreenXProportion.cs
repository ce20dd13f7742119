using UnityEngine;

/// <summary>
/// 将物体自身按x轴比例设置坐标
/// </summary>
public class FixScreenXProportion : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Width over height; the standard 0.5633803 is 640/1136.
		float hSize = Screen.width * 1.0f / Screen.height;
		//640:1136
		float hStandard  = 0.5633803f;
		if (hSize != hStandard) {
			float posX = transform.localPosition.x;
			// Scales x position by the ratio; an object at x = 0 stays put.
			float posXResult = hSize/hStandard * posX * 1.0f;
			transform.localPosition = new Vector3(posXResult,transform.localPosition.y,transform.localPosition.z);
			
		
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
