using UnityEngine;

public class MarketDiamondTab : MonoBehaviour {
    // Use this for initialization
    public GameObject DiamondMain;
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Shows the diamond page and hides this tab's parent page.
    /// </summary>
    public void Show()
    {
        DiamondMain.SetActive(true);
        transform.parent.gameObject.SetActive(false);
    }
    void OnClick()
    {
        Show();
    }
}
