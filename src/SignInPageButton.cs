using UnityEngine;

public class SignInPageButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Buttons on the page itself reach the controller on their direct parent.
    /// </summary>
    void SignIn()
    {
        this.transform.parent.GetComponent<SignInPageController>().SignIn();
    }

    void SignInPageHide()
    {
        this.transform.parent.GetComponent<SignInPageController>().SignInPageHide();
    }

    void SignInByDay()
    {
        // Day buttons sit three levels below the page controller, unlike the page buttons, which
        // sit one level below.
        this.transform.parent.parent.parent.GetComponent<SignInPageController>().SignIn();
    }
}
