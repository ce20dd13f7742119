using UnityEngine;

public class EvolutionListController : MonoBehaviour {
	// Use this for initialization
	void  Start () {
		// Subscribes to the evolution list notification, which is expected to call
		// EvolutionListShow.
		NotificationCenter.DefaultCenter.AddObserver(this,NotificationConstant.UI_EVOLUTION_LIST_SHOW);
	}
	
	// Update is called once per frame
	void  Update () {
		
	}
	

	public void EvolutionListShow() {
		transform.GetChild(0).gameObject.SetActive(true);
	}
}
