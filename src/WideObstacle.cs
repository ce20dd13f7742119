using UnityEngine;

/// <summary>
/// It only logs whatever enters its trigger.
/// </summary>
public class WideObstacle : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider collider)
    {
        Debug.Log("wide touches " + collider.gameObject.name);
    }
}
