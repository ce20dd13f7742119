/*
 * Gives the renderer, or the particle system's renderer, its own copy of its material with the
 * chosen render queue. That copy is destroyed together with the object.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {
	public int renderQueue = 3001;
	private Material mMat;
	// Use this for initialization
	void Start () {
		Renderer renderer = this.renderer;
		if(renderer == null)
		{
			ParticleSystem ps = GetComponent<ParticleSystem>();
			if(ps != null)
			{
				renderer = ps.renderer;
			}
		}
		if(renderer != null)
		{
			mMat = new Material(renderer.sharedMaterial);
			mMat.renderQueue = renderQueue;
			renderer.material = mMat;
		}
	}

	void OnDestroy()
	{
		if(mMat != null)
		{
			Destroy(mMat);
		}
	}
}
