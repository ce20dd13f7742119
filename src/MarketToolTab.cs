using UnityEngine;

public class MarketToolTab : MonoBehaviour 
{
	public GameObject CoinTab;
	public GameObject DiamondTab;
	public GameObject ToolTab;

	// Use this for initialization
	void Start () 
	{
		// Tool tab starts hidden regardless of its scene state.
		ToolTab.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () 
	{

	}

	void OnClick()
	{
		// Clicking when the tool tab is already shown does nothing.
		if (ToolTab.activeSelf == false) 
		{
			CoinTab.SetActive(false);
			DiamondTab.SetActive(false);
			ToolTab.SetActive(true);
		}
	}
}
