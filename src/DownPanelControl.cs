using Holoville.HOTween;
using UnityEngine;

public class DownPanelControl : MonoBehaviour {
	
	//The distance of roll in or out panels.
	private float EndPositionY = 142.72f;
	
	//The tagate poistion of the panel.
	private Vector3 tagate;
	//The orginal position of the panel.
	private Vector3 orginal;
	
	public bool active;
	
	
	// Use this for initialization
	void Start () {
		// Observer posts named "DownPanel" call the method of that name, toggling the panel each
		// time.
		NotificationCenter.DefaultCenter.AddObserver(this, "DownPanel");
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void DownPanel(){
		if(!active){
			// Slides the first child up to y = -389 over 0.3 seconds; the hidden position is 80
			// units lower.
			HOTween.To(transform.GetChild(0),0.3f,"localPosition",new Vector3(0,-389,0));
			active = true;
		}else if(active){
			HOTween.To(transform.GetChild(0),0.3f,"localPosition",new Vector3(0,-469,0));
			active = false;
		}
	}
}
