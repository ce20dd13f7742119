/*
 * Slides a distance label into view for three seconds each time a new distance notification is
 * handled. Start scales both x positions by the screen aspect divided by 640/1136. For example,
 * 1080x1920 gives 0.5625 / 0.5634 ≈ 0.998, so the target x is about 277.5.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
public class MileageLabelControl : MonoBehaviour {

		private Tweener mileageStartTweener;
		private Tweener mileageEndTweener;

		private UILabel mileageLabel;

		private Vector3 startPostion;
		private Vector3 targetPostion;
		/// <summary>
		/// Starts at 1, so the first milestone shows 500, the next 1000.
		/// </summary>
		private int distanceCount = 1;
	
		void Start () {
		float radio = Screen.width * 1.0f / Screen.height;
		float screenRatio = 640f / 1136f;
		float width = base.transform.localPosition.x;
		float lableTargetPosX = radio / screenRatio * 278 * 1.0f;
		float lableStartPosX = radio / screenRatio * base.transform.localPosition.x * 1.0f;
		
		targetPostion = new Vector3 (lableTargetPosX, 160, 0);
		startPostion = new Vector3 (lableStartPosX, base.transform.localPosition.y, base.transform.localPosition.z);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_NEW_DISTANCE_REACHED);
		mileageLabel = transform.GetChild (0).GetComponent<UILabel> ();
		}
	
		// Update is called once per frame
	void Update () {
	
		}

	public void NewDistanceReached()
	{
				mileageLabel.text = distanceCount * 500 + "米";
				distanceCount ++;

				mileageStartTweener = HOTween.To(transform, 0.1f, new TweenParms().Prop("localPosition", targetPostion, false).Ease(EaseType.Linear));
				Debug.Log ("targetPostion move " + targetPostion);
				// Each call starts its own return coroutine, so calls less than 3 s apart each
				// schedule a slide back.
				StartCoroutine (MileageLabelHide ());
	}

	IEnumerator MileageLabelHide()
	{
		yield return new WaitForSeconds(3);
		mileageEndTweener = HOTween.To(transform, 0.1f, new TweenParms().Prop("localPosition", startPostion, false).Ease(EaseType.Linear));
		Debug.Log ("targetPostion hide " + startPostion);
	}
}
