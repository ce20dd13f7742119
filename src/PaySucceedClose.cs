using UnityEngine;

public class PaySucceedClose : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnClick()
	{
		// Closes the panel two levels above this button.
		this.transform.parent.parent.gameObject.SetActive (false);
	}
}
