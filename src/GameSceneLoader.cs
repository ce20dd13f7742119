using UnityEngine;
using System.Collections;

public class GameSceneLoader : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartCoroutine(GotoGameScene());
	}

	// Update is called once per frame
	void Update () {
	
	}
	
    IEnumerator GotoGameScene() {
        // Starts loading the scene as soon as this object starts.
        AsyncOperation async = Application.LoadLevelAsync("sceneGameMaster");
        
        yield return async;
    }
}
