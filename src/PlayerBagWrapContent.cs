using UnityEngine;

public class PlayerBagWrapContent : UIWrapContent {
	private PlayerPageBag playerPageBag;

	private UIPanel mPanel;
	private int mChildrenCount;

	protected virtual void Start () {
		base.Start ();
		onInitializeItem = OnRefreshItem;
		playerPageBag = GetComponent<PlayerPageBag> ();
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mChildrenCount = transform.childCount;
	}

	public void OnRefreshItem (GameObject go, int wrapIndex, int realIndex) {
		// Rows count downward, so the negated real index is the bag row to show.
		playerPageBag.RefreshBagRow(go, -realIndex);
	}

	/// <summary>
	/// Jumps the bag so that row disindex comes into view, wrapping the rows on the way.
	/// </summary>
	public void UiWrapWithLong(int disindex) {
		int index = disindex - mChildrenCount / 2;
		mPanel.transform.localPosition += new Vector3(0, index * itemSize, 0);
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
