using UnityEngine;

public class tailTest : MonoBehaviour {

	/// <summary>
	/// Makes a TailService when the component is created. Start and Update are empty.
	/// </summary>
	public ITailService      testTail=new TailService();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
