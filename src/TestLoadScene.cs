/*
 * Draws a GUI button that loads a named scene when pressed.
 */
using UnityEngine;

public class TestLoadScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(50, 50, 100, 100), "aaa"))
		{
			Application.LoadLevel("SceneForPaishouFinalTang");
		}
	}
}
