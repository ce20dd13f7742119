/*
 * Switches to the main task view on Click, setting each child to the opposite of the state the
 * daily tab's Click sets.
 */
using UnityEngine;

public class MainTaskTab : MonoBehaviour {
    
    GameObject controlActive;
	// Use this for initialization
	void Start () {
	    controlActive = transform.parent.gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void Click ()
    {
        GameObject MainTab = GameObject.Find ("0-MainTaskTab");
        GameObject DailyTab = GameObject.Find ("1-DailyTaskTab");
        
        // Child 1 always opposes children 0 and 2, so each tab shows one of two looks.
        MainTab.transform.GetChild (0).gameObject.SetActive (true);
        MainTab.transform.GetChild (1).gameObject.SetActive (false);
        MainTab.transform.GetChild (2).gameObject.SetActive (true);
        
        DailyTab.transform.GetChild (0).gameObject.SetActive (false);
        DailyTab.transform.GetChild (1).gameObject.SetActive (true);
        DailyTab.transform.GetChild (2).gameObject.SetActive (false);
    }
}
