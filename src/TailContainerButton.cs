using UnityEngine;

public class TailContainerButton : MonoBehaviour {

	private TailPageActiveController tailPageActiveController;

	// Use this for initialization
	void Start () {
		// The controller is looked up four levels up once at start, so moving this button in the
		// hierarchy breaks every click.
		tailPageActiveController = this.transform.parent.parent.parent.parent.GetComponent<TailPageActiveController>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ClickThis()
    {
        // The object's name must be a plain integer, the tail index; any other name makes
        // int.Parse throw.
        int i = int.Parse(this.gameObject.name);
		tailPageActiveController.ShowTail (i);
    }

}
