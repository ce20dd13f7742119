using UnityEngine;

/// <summary>
/// Drives the alpha cut-off of an icon's material, so a ring or mask shows only the part given by
/// alpha (0 empty, 1 full).
/// </summary>
public class IconCutOffBlendModifier : MonoBehaviour
{
	public float alpha = 1;

	void Update ()
	{
		Renderer iconRenderer = GetComponent<Renderer>();
		if (!iconRenderer || !iconRenderer.sharedMaterial)
			return;
		// Pixels whose alpha falls below the cut-off are dropped, so a higher alpha shows more.
		iconRenderer.material.SetFloat("_Cutoff", 1 - alpha);
	}
}
