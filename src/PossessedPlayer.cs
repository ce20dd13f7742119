/*
 * Empty behaviour; Start and Update do nothing.
 */
using UnityEngine;

public class PossessedPlayer : MonoBehaviour
{
	private void Start ()
	{

	}

	private void Update ()
	{

	}
}
