/*
 * Forwards upgrade, buy and use button presses to the TailPageActiveController on the parent
 * object, looking it up again on every call.
 */
using UnityEngine;

public class TailButton : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
    #region Method
    /// <summary>
    /// Throws if the parent lacks that controller.
    /// </summary>
    public void Upgrade()
    {
        this.transform.parent.GetComponent<TailPageActiveController>().Upgrade();
    }
    public void Buy()
    {
        this.transform.parent.GetComponent<TailPageActiveController>().Buy();
    }
    public void Use()
    {
        this.transform.parent.GetComponent<TailPageActiveController>().Use();
    }

    #endregion
}
