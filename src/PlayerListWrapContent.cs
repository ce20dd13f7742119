using UnityEngine;

public class PlayerListWrapContent : UIWrapContent {
	PlayerListDisplay playerListDisplay;

	protected virtual void Start (){
		base.Start ();
		onInitializeItem = OnRefreshItemEvent;
		playerListDisplay = GetComponent<PlayerListDisplay>();
	}

	public void OnRefreshItemEvent(GameObject go, int wrapIndex, int realIndex) {
		// realIndex counts downward as negative, so it is negated into a list row.
		playerListDisplay.RefreshCard(go, -realIndex);
	}
}
