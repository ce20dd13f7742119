using UnityEngine;

public class TailPositionFix : MonoBehaviour {

	public void SetupTailPosition(){
		// One "tailContainer" under the player's fourth child; a call replaces the tail it holds.
		Transform holder = Player.sharedPlayer().transform.GetChild(3);
		Transform container = holder.FindChild("tailContainer");
		if(container == null){
			container = new GameObject("tailContainer").transform;
			container.parent = holder;
		}
		container.localPosition = Vector3.zero;
		for(int i = container.childCount - 1; i >= 0; i--){
			Destroy(container.GetChild(i).gameObject);
		}
		Tail tail = ServiceFactory.SharedFactory.GetTailService().GetUsedTail();
		if(tail != null){
			GameObject tailModel = (GameObject) GameObject.Instantiate(Resources.Load("tails/tail" + tail.id));
			tailModel.transform.parent = container;
			// Trails straight behind the character.
			tailModel.transform.localPosition = new Vector3(0, 0, -1.2f);
		}
	}
}
