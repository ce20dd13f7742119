using UnityEngine;

public class UIRestartGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		// Reloads the level scene from scratch, which discards all run state.
		Application.LoadLevel("templevel1");
	}
}
