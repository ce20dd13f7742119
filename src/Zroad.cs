using System.ComponentModel.Design;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;



using UnityEngine;

/// <summary>
/// Holds waypoint transforms set in the inspector, in array order.
/// </summary>
public class Zroad : MonoBehaviour
{
		public Transform[] aWaypoint;
	
	
	
	
	

	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
	

}
