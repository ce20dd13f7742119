using UnityEngine;

public class SignInButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Logs which sign-in button started.
		Debug.Log (this.transform.gameObject.name);
	}
	
	// Update is called once per frame
	void Update () {
	}

    
    void ClickThis()
    {
    }
}
