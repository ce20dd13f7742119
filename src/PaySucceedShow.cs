using UnityEngine;
using System.Security.Cryptography;

public class PaySucceedShow : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Not called here; it has to be triggered by name, for example through SendMessage.
	/// </summary>
	void ShowPaySuccessPanel()
	{
		this.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
	}
}
