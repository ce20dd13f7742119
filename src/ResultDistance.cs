using UnityEngine;

/// <summary>
/// Holds no behaviour yet; Start and Update are empty.
/// </summary>
public class ResultDistance : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
}
