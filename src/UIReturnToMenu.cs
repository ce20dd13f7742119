using UnityEngine;

public class UIReturnToMenu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnClick()
	{
		// Leaves the run and loads the shop scene.
		Application.LoadLevel("UIMarket");
	}
}
