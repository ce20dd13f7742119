using UnityEngine;
using System.Collections;

/// <summary>
/// Debug screen button that loads a fixed scene asynchronously.
/// </summary>
public class SceneChanger:MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		// OnGUI runs several times per frame, but the button returns true only on the click, so
		// one click starts one load.
		if (GUI.Button (new Rect (50,50,100,100), "load")) {				
			StartCoroutine(Load());
		}
	}

	/// <summary>
	/// Yielding the AsyncOperation resumes this coroutine only after the scene load finishes.
	/// </summary>
	IEnumerator Load(){
		AsyncOperation async = Application.LoadLevelAsync("scenefor1130_zz");

		yield return async;

		Debug.Log("Loading complete");


	}


}
