using UnityEngine;

public class MarketStamina : MonoBehaviour 
{
	public GameObject StaminaMain;

	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Hides the parent of this button, so the stamina page replaces the whole panel holding it.
	/// </summary>
	public void Show(){
		StaminaMain.SetActive (true);
		this.transform.parent.gameObject.SetActive(false);
	}

	void OnClick(){
		this.Show ();
	}
}
