/*
 * Animates a water material. HOTween loops the caustic texture's X tiling between 0.5 and 1 every
 * 16 seconds. Each unpaused frame advances a wave offset, wraps it into 0..1 and writes a
 * translate-and-scale matrix to _WaveMatrix. Pause and resume notifications toggle isPaused.
 */
using UnityEngine;
using Holoville.HOTween;

public class WaterSimple : MonoBehaviour {

	Tweener tweener;
	Material mat;
	Vector4 waveOffset1;
	bool isPaused;

	public int matIdx;
	float duration;
	float tilingScaleXChangeTime = 16f;
	float minTilingScaleX = 0.5f;
	float maxTilingScaleX = 1f;
	float tilingScaleY = 1;

	public float WaveSpeedX {
		get { return mat.GetVector("WaveSpeed").x; }
		set { 
			Vector4 v = mat.GetVector("WaveSpeed"); 
			mat.SetVector("WaveSpeed", new Vector4(value, v.y, v.z, v.w));
		}
	}
	public float TilingScaleX {
		get { return mat.GetTextureScale("_CausticTex").x; }
		set { 
			Vector2 v = mat.GetTextureScale("_CausticTex");
			v = new Vector2(value,v.y);
			mat.SetTextureScale("_CausticTex",v);
		}
	}

	void Awake () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_PAUSE_GAME);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_RETURN_GAME);
		// Renderer.materials hands back per-renderer copies, which OnDestroy destroys; matIdx must
		// be a valid index by Awake.
		mat = GetComponent<Renderer>().materials[matIdx];

		TilingScaleX = minTilingScaleX;
		// The tween drives the TilingScaleX property by name; Yoyo with -1 loops plays 0.5 to 1
		// over 16 s, then back, forever.
		HOTween.To(this, tilingScaleXChangeTime, new TweenParms().
			Prop("TilingScaleX", maxTilingScaleX, false).
			Ease(EaseType.EaseInOutSine).
			Loops(-1, LoopType.Yoyo)
		);
	}

	void Update () {
		if (isPaused) return;
		duration += Player.dt;


		Vector4 waveSpeed = mat.GetVector("WaveSpeed");
		float _WaveScale = mat.GetFloat("_WaveScale");
		// With WaveSpeed.x 8, _WaveScale 0.5 and dt 0.02, x grows by 8*0.02*0.5/40 = 0.002 per
		// frame.
		waveOffset1 += waveSpeed * Player.dt * _WaveScale / 40f;
		
		Vector4 newPosition = waveOffset1;
		// Mathf.Repeat keeps each component in [0,1), so the translation stays bounded however
		// long the offset grows.
		Vector4 startUv = new Vector4(Mathf.Repeat(newPosition.x, 1.0f), Mathf.Repeat(newPosition.y, 1.0f), Mathf.Repeat(newPosition.z, 1.0f), Mathf.Repeat(newPosition.w, 1.0f));
		Vector3 scale = new Vector3(TilingScaleX, tilingScaleY, 1);
		Matrix4x4 m = Matrix4x4.TRS(new Vector3(startUv.x, startUv.y, 0), Quaternion.identity, scale);
		mat.SetMatrix("_WaveMatrix", m);

	}

	void ReturnGame() {
		isPaused = false;
	}

	void PauseGame() {
		isPaused = true;
	}

	protected virtual void OnDestroy() {
		Destroy(mat);
		mat = null;
	}
}
