/*
 * Moves the object to local zero, then runs a HOTween sequence once. The sequence changes the
 * uniform scale in three steps, by scaleA, scaleB and scaleC, over timeA, timeB and timeC.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class SizeChangeController : MonoBehaviour {
	public Vector3 startPositon;
	public float timeA;
	public float scaleA;
	public float timeB;
	public float scaleB;
	public float timeC;
	public float scaleC;
	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3();
		StartTweenThreeTimes(timeA, scaleA, timeB, scaleB, timeC, scaleC);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private void StartTweenThreeTimes(float timeA, float positonA, float timeB, float positonB, float timeC, float positonC)
	{
		Sequence moveSeq = new Sequence(new SequenceParms().Loops(1));
		// The true argument makes each step relative: starting from scale 1 with 0.2, -0.3 and
		// 0.1, the scale goes 1.2, then 0.9, then 1.0. The first step eases out and the later two
		// ease in.
		moveSeq.Append(HOTween.To(transform, timeA, "localScale", new Vector3(positonA, positonA, positonA), true, EaseType.EaseOutCubic, 0));
		moveSeq.Append(HOTween.To(transform, timeB, "localScale", new Vector3(positonB, positonB, positonB), true, EaseType.EaseInCubic, 0));
		moveSeq.Append(HOTween.To(transform, timeC, "localScale", new Vector3(positonC, positonC, positonC), true, EaseType.EaseInCubic,0));
		moveSeq.Play();
	}
}
