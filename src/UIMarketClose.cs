using UnityEngine;

/// <summary>
/// Close button for the market that only logs on click.
/// </summary>
public class UIMarketClose : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnClick()
    {
        Debug.Log("hha");
    }
}
