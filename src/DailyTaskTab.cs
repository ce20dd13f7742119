/*
 * Switches to the daily task view on Click by finding both tab objects by name and flipping their
 * first three children.
 */
using UnityEngine;

public class DailyTaskTab : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void Click ()
    {
        // Find skips inactive objects, so both tabs must be active and have at least three
        // children.
        GameObject MainTab = GameObject.Find ("0-MainTaskTab");
        GameObject DailyTab = GameObject.Find ("1-DailyTaskTab");
        
        MainTab.transform.GetChild (0).gameObject.SetActive (false);
        MainTab.transform.GetChild (1).gameObject.SetActive (true);
        MainTab.transform.GetChild (2).gameObject.SetActive (false);
        
        DailyTab.transform.GetChild (0).gameObject.SetActive (true);
        DailyTab.transform.GetChild (1).gameObject.SetActive (false);
        DailyTab.transform.GetChild (2).gameObject.SetActive (true);
    }
}
