using UnityEngine;

public class ScaleToScreenWidth : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Stretches only X by the screen aspect relative to 640x1136 portrait; e.g. on 750x1334
		// the ratio matches and X stays 1.0, while on 768x1024 X becomes 0.75/0.5634, about 1.33.
		gameObject.transform.localScale = new Vector3((float)Screen.width / (float)Screen.height / (640.0f / 1136.0f), 1.0f, 1.0f);
	}

	// Update is called once per frame
	void Update () {
	}
}
