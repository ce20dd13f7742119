using UnityEngine;

public class TEST : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	


	/// <summary>
	/// Only writes a log line, so it can be used to check that a button or event is wired.
	/// </summary>
	public void haha(){
		Debug.Log("hahahahahahahahahahahahahahahahahahaha");
	}
}
