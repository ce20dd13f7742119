using UnityEngine;

public class randomtest : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		// The int overload excludes the upper bound, so this logs only 1 or 2, once per frame.
		int ran = Random.Range(1, 3);
		Debug.Log("RANDOM="+ ran);
	
	}
}
