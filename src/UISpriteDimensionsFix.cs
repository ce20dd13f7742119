using UnityEngine;

public class UISpriteDimensionsFix : MonoBehaviour {

    public int w;
    public int h;
    public int x;
    public int y;
	// Use this for initialization
	void Start () {
		// SetDimensions runs first, then width and height are overwritten by x and y, so x and y
		// decide the final size.
		this.transform.GetComponent<UISprite> ().SetDimensions (w, h);
        this.transform.GetComponent<UISprite>().width = x;
        this.transform.GetComponent<UISprite>().height = y;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
