using UnityEngine;

/// <summary>
/// Hides the parent object, so this must sit on a child of the panel being closed.
/// </summary>
public class ResuigenceClose : MonoBehaviour
{
    // Use this for initialization
    void Start () {

    }
    
    // Update is called once per frame
    void Update () {
    }

    private void OnClick() {
        transform.parent.gameObject.SetActive(false);
    }
}
