/*
 * On click, plays a 0.6-second pulse on this object's scale: it grows, shrinks below its start,
 * then grows back.
 */
using UnityEngine;
using Holoville.HOTween;

public class BuyButtenTween : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnClick()
	{
		Sequence quence = new Sequence(new SequenceParms().Loops(1));
		// The tweens are relative, so +0.2, -0.4 and +0.2 net to zero: a scale of 1 goes 1.2, 0.8,
		// then 1.
		quence.Append(HOTween.To(this.transform,0.2f,"localScale",new Vector3(0.2f,0.2f,0.2f),true,EaseType.EaseOutCubic,0f));
		quence.Append(HOTween.To(this.transform,0.3f,"localScale",new Vector3(-0.4f,-0.4f,-0.4f),true,EaseType.EaseInCubic,0f));
		quence.Append(HOTween.To(this.transform,0.1f,"localScale",new Vector3(0.2f,0.2f,0.2f),true,EaseType.EaseInCubic,0f));
		quence.Play();
	}
}
