/*
 * Plays a one-time scripted scroll of the event detail page. An upward touch swipe of at least 30
 * pixels, or any mouse press, starts a 1.3 s tween. The tween then advances the guide, shows
 * parent children 0 and 1 and disables this object. Once isOver is set, Update does nothing more.
 */
using UnityEngine;

public class SimulateScrollView : MonoBehaviour {

	private const float targetTime = 1.3f;
	private Vector2 fingerStartPos;
	private bool isOver = false;
	private UIScrollView scrollView;
	private GameObject eventDetail;
	private bool isTween = false;
	private float tweenTime;
	private float duration;

	// Use this for initialization
	void Start () {
		eventDetail = GameObject.Find("EventDetailPage_ok_really");
	}
	
	// Update is called once per frame
	void Update () {
		if(isOver == true)
		{
			return;
		}
		if(scrollView == null)
		{
			// Looked up on the first Update, so the page object must exist by then.
			scrollView = eventDetail.transform.GetChild(0).GetChild(0).GetComponent<UIScrollView>();
		}
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			TouchPhase phase = touch.phase;
			switch(phase)
			{
				case TouchPhase.Began:
					fingerStartPos = touch.position;
					break;
				case TouchPhase.Canceled:
				
					break;
				case TouchPhase.Moved:
				
					break;
				case TouchPhase.Ended:
					
				// Only the end of an upward swipe of 30 or more pixels counts; shorter or downward
				// swipes do nothing.
				if((touch.position.y - fingerStartPos.y) >= 30)
				{
					isTween = true;
					transform.GetChild(0).gameObject.SetActive(false);
				}
					break;
			}
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			isTween = true;
		}
		if(isTween)
		{
			duration += Time.deltaTime;
			if(duration < targetTime)
			{
				// Each frame moves 426 * deltaTime / 1.3, so about 426 units build up over the 1.3
				// s; the frame that passes the limit does not move.
				scrollView.MoveRelative(new Vector3(0, 426 * (Time.deltaTime / targetTime), 0));				
			}
			else
			{
				isTween = false;
				isOver = true;
				duration = 0;
				ToNextMission();			
			}
		}
	}
	private void ToNextMission()
	{
		ServiceFactory.SharedFactory.GetGuideService().SetGuideStepToNext();
		if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() != -1)
		{
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.UI_START_MOVE_FINGER);
		}
		transform.parent.GetChild(0).gameObject.SetActive(true);
		transform.parent.GetChild(1).gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
