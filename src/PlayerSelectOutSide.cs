/*
 * Forwards a click to Select on the PlayerSelectUI taken from rolePanel in Start.
 */
using UnityEngine;

public class PlayerSelectOutSide : MonoBehaviour
{
	public GameObject rolePanel;

	private PlayerSelectUI playerSelectUIScript;

	private void Start ()
	{
		playerSelectUIScript = rolePanel.GetComponent<PlayerSelectUI> ();
	}

	private void Update ()
	{
	}

	private void OnClick ()
	{
		playerSelectUIScript.Select ();
	}
}
