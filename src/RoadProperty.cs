using UnityEngine;

public class RoadProperty : MonoBehaviour {
	/// <summary>
	/// Public, so it is serialized and editable in the Unity inspector.
	/// </summary>
	public float roadLength;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
