using UnityEngine;

public class MarketCoinTab : MonoBehaviour {
    // Use this for initialization
    public GameObject CoinMain;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Switches pages by showing the coin page and hiding this tab's parent.
    /// </summary>
    public void Show()
    {
        CoinMain.SetActive(true);
        transform.parent.gameObject.SetActive(false);
    }
    void OnClick()
    {
        Show();
    }
}
