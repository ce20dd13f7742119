/*
 * Every frame, also in the editor, sets the shared material's _alpha to a random value from 0 to
 * 1.
 */
using UnityEngine;

/// <summary>
/// Water simple.
/// </summary>
[ExecuteInEditMode]
public class WaterSimpleAAA : MonoBehaviour
{
	void Update()
	{
		if (!GetComponent<Renderer>())
			return;
		
		Material mat = GetComponent<Renderer>().sharedMaterial;
		if (!mat)
			return;

		mat.SetFloat("_alpha", UnityEngine.Random.Range(0f, 1f));
		
		
	}
}
