using UnityEngine;

/// <summary>
/// Defines only empty Unity callbacks and has no state or behaviour.
/// </summary>
public class TaskBadgeDataProvider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
