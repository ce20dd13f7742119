using UnityEngine;

public class ReActiveAnchor : MonoBehaviour
{


		// Use this for initialization
		void Start ()
		{
				// The object must have a UIAnchor, or this throws at Start.
				transform.GetComponent<UIAnchor> ().enabled = true;
		}

		// Update is called once per frame
		void Update ()
		{
		 
		}
}
