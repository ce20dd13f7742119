/*
 * Fills wrapped list items by passing each item and its negated real index to the
 * PlayerEvolutionListDisplay on this object.
 */
using UnityEngine;

public class EvolutionListWrapContent : UIWrapContent {
	PlayerListDisplay playerListDisplay;
	PlayerEvolutionListDisplay evolutionListDisplayer;

	protected virtual void Start (){
		base.Start ();
		onInitializeItem = OnRefreshItemEvent;
		evolutionListDisplayer = GetComponent<PlayerEvolutionListDisplay>();
	}

	public void OnRefreshItemEvent(GameObject go, int wrapIndex, int realIndex) {
		evolutionListDisplayer.RefreshCard(go, -realIndex);
	}
}
