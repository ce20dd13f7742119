/*
 * Wraps an event ranking list and hands row filling to an EventRankPanelActiveController found
 * four parents up. It can also jump the scroll to a given index.
 */
using UnityEngine;

public class EventRankListWrapContent : UIWrapContent {
	private EventRankPanelActiveController eventRankPanelActiveController;

	private UIPanel mPanel;
	private int mChildrenCount;

	protected virtual void Start () {
		base.Start ();
		onInitializeItem = OnRefreshItem;
		eventRankPanelActiveController = transform.parent.parent.parent.parent.GetComponent<EventRankPanelActiveController> ();
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mChildrenCount = transform.childCount;
	}

	public void OnRefreshItem (GameObject go, int wrapIndex, int realIndex) {
		if (eventRankPanelActiveController != null) {
			eventRankPanelActiveController.RefreshRankRow(go, -realIndex);
		}
	}

	/// <summary>
	/// Example: with 10 children and disindex 25, the panel shifts by 20 item sizes and WrapContent
	/// runs twice; with disindex 20 it runs once.
	/// </summary>
	public void UiWrapWithLong(int disindex) {
		int index = disindex - mChildrenCount / 2;
		mPanel.transform.localPosition += new Vector3(0, index * itemSize, 0);
		// The clip offset moves opposite to the panel, so the clipped area stays in place while
		// the content scrolls.
		mPanel.clipOffset += new Vector2 (0, -index * itemSize);
		int count = 0;
		if (disindex % mChildrenCount == 0) {
			count = disindex / mChildrenCount - 1;
		} else {
			count = disindex / mChildrenCount;
		}
		for (int i = 0; i < count; i++) {
			this.WrapContent();
		}
	}
}
