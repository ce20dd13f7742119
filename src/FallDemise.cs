using UnityEngine;

public class FallDemise : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Invincible players never fall from this trigger. Without a LocalYRecorder on this object,
	/// fallDown is passed 0.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.gameObject.name == "PlayerNoumenon"){
			if(Player.sharedPlayer().isInvincible()){
				return;
			}else{
				LocalYRecorder localYR = GetComponent<LocalYRecorder>();
				if (localYR != null){
					Player.sharedPlayer().fallDown(localYR.GetLocalY());//如果有localYRecorder，由localYRecoder控制，多台阶
				}else{
					Player.sharedPlayer().fallDown(0f);
				}
			}
		}
	}

}
