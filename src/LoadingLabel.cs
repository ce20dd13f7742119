/*
 * Animates a loading label and rocks its grandparent's second child back and forth forever by the
 * inspector rotation, taking one second each way.
 */
using UnityEngine;
using Holoville.HOTween;

public class LoadingLabel : MonoBehaviour {

	int count = 0;

	UILabel label;
	public Vector3 rotate;
	GameObject moveObj;
	// Use this for initialization
	void Start () {
		label  = transform.GetComponent<UILabel>();
		moveObj = transform.parent.parent.transform.GetChild(1).gameObject;
		HOTween.To(moveObj.transform, 1.0f, new TweenParms().Prop("localEulerAngles", rotate,true).Loops(-1,LoopType.Yoyo).Ease(EaseType.EaseInOutBack));
	}
	
	// Update is called once per frame
	void Update () {
		// The text changes every second frame, so the three dot states cycle once every six
		// frames.
		if (Time.frameCount % 2 == 0) {
			if (count == 0) {
				label.text = "Loading.";
			} else if (count == 1) {
				label.text = "Loading..";
			} else if (count == 2) {
				label.text = "Loading...";
			}
			count = (count + 1) % 3;
		}
	}
}
