/*
 * Builds a text report of materials, large or rescaled meshes, particle systems and estimated
 * texture memory, covering six named scene roots plus the pool's parked objects, and writes it
 * with one Debug.Log call. Profile collects renderers and groups their GameObjects by shared
 * material. While walking each material it sorts those objects into lists, then appends one
 * section per list. The helpers only format hierarchy paths and read vertex counts.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class Profiler : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	private string AppendLine (string report, string line)
	{
		return report + line + "\n";
	}

	/// <summary>
	/// Walks up the parent chain, prepending each name, so an object B parented to a root A yields
	/// "A/B".
	/// </summary>
	private string GetFullName (GameObject obj)
	{
		string ret = String.Empty;
		Transform current = obj.transform; 
		while (current != null) {
			if (ret.Length > 0) {
				ret = current.gameObject.name + "/" + ret;
			} else {
				ret = current.gameObject.name;
			}
			current = current.parent;
		}
		return ret;
	}

	/// <summary>
	/// Prefers a MeshFilter over a SkinnedMeshRenderer, and returns -1 with an error log when the
	/// object has neither.
	/// </summary>
	private int GetVertexCount (GameObject obj)
	{
		MeshFilter meshFilterComp = obj.GetComponent<MeshFilter> ();
		SkinnedMeshRenderer skinnedMeshRendererComp = obj.GetComponent<SkinnedMeshRenderer> ();
		if (meshFilterComp != null) {	
			return meshFilterComp.mesh.vertexCount;
		} else if (skinnedMeshRendererComp != null) {
			return skinnedMeshRendererComp.sharedMesh.vertexCount;
		} else {
			Debug.LogError ("can't get vertex count for " + obj);
			return -1;
		}
	}
	
	public void Profile ()
	{
		IList<GameObject> popUpObjs = new List<GameObject> ();
		popUpObjs.Add (GameObject.Find ("PopUpUIRoot"));
		popUpObjs.Add (GameObject.Find ("FishCamera"));
		popUpObjs.Add (GameObject.Find ("Momo"));
		popUpObjs.Add (GameObject.Find ("CameraContainer"));
		popUpObjs.Add (GameObject.Find ("ResultRoot"));
		popUpObjs.Add (GameObject.Find ("PlayingUI"));
		IDictionary<Material, IList<GameObject>> materialDict = new Dictionary<Material, IList<GameObject>> ();
		IList<GameObject> getLargeVertices = new List<GameObject> ();
		IList<GameObject> getScaleZero = new List<GameObject> ();
		IList<ParticleSystem> getParticles = new List<ParticleSystem> ();
		HashSet<Texture> textures = new HashSet<Texture> ();
		IList<Renderer> validRenderers = new List<Renderer> ();
		// Passing true to GetComponentsInChildren includes inactive descendants, so hidden
		// children of the roots are counted too.
		for (int i = 0; i < popUpObjs.Count; i++) { 		
			Renderer[] renderers = popUpObjs [i].GetComponentsInChildren<Renderer> (true);
			foreach (Renderer ren in renderers) {
				validRenderers.Add (ren);
			}
		}
		// Pooled objects sit under the inactive sleep object, so they are scanned on their own;
		// this call also creates the pool if none exists yet.
		GameObject sleepObj = ObjectPool.DefaultObjectPool.GetSleepObject ();
		Renderer[] otherRenderers = sleepObj.GetComponentsInChildren<Renderer> (true);
		foreach (Renderer ren in otherRenderers) {
			validRenderers.Add (ren);
		}
		foreach (Renderer rd in validRenderers) {
			if (rd.sharedMaterials == null) {
				continue;
			}
			for (int i = 0; i < rd.sharedMaterials.Length; i++) {
				if (rd.sharedMaterials [i] == null) {
					continue;
				}
				// An object is added once per material slot, so an object with two materials is
				// listed under both and can appear twice in the later lists.
				if (!materialDict.ContainsKey (rd.sharedMaterials [i])) {
					materialDict [rd.sharedMaterials [i]] = new List<GameObject> ();	
				}
				materialDict [rd.sharedMaterials [i]].Add (rd.gameObject);
			}
			
			if (rd.sharedMaterial == null) {
				Debug.LogError ("found renderer with null shared material! " + GetFullName (rd.gameObject));
			}
		}

		string report = "Material Statistics:\n";
		foreach (Material mat in materialDict.Keys) {
			
			// The material's main texture is taken for the report.
			Texture texture = mat.mainTexture;
			textures.Add (texture);
			report = AppendLine (report, "Material " + mat.name.PadRight (30)
			                     + " main tex: " + (texture != null ? texture.name : "null")
			                     + " shader: " + mat.shader.name + " \t\t\t\t\t\t"
			                     + "used count: "
			                     + materialDict [mat].Count);
			string t = String.Empty;
			foreach (GameObject o in materialDict[mat]) {
				t += GetFullName (o) + " ";
				MeshFilter meshFilterComp = o.GetComponent<MeshFilter> ();
				if (meshFilterComp != null) {
					// Objects with a MeshFilter go to the large list above 300 vertices; otherwise
					// they go to the scaled list when any local scale axis differs from 1 by more
					// than 0.001, so large meshes skip the scale check.
					if (meshFilterComp.mesh.vertexCount > 300) {
						getLargeVertices.Add (o);
					} else if (Mathf.Abs (o.transform.localScale.x - 1) > 0.001 ||
					           Mathf.Abs (o.transform.localScale.y - 1) > 0.001 ||
					           Mathf.Abs (o.transform.localScale.z - 1) > 0.001) {
						getScaleZero.Add (o);
					}
				} else {
					// Only objects without a MeshFilter are checked for skinned meshes and
					// particle systems.
					SkinnedMeshRenderer skinnedMeshRenderer = o.GetComponent<SkinnedMeshRenderer> ();
					if (skinnedMeshRenderer != null) {
						if (skinnedMeshRenderer.sharedMesh.vertexCount > 300) {
							getLargeVertices.Add (o);
						}
					}
					
					ParticleSystem ps = o.GetComponent<ParticleSystem> ();
					if (ps != null) {
						getParticles.Add (ps);
					}
				}
			}
			report = AppendLine (report, t);
		}
		
		report = AppendLine (report, "Material count " + materialDict.Keys.Count);
		report = AppendLine (report, string.Empty);
		report = AppendLine (report, "Large Mesh Statistics");
		
		foreach (GameObject o in getLargeVertices) {
			report = AppendLine (report, GetFullName (o) + " " + GetVertexCount (o));
		}
		
		report = AppendLine (report, string.Empty);
		report = AppendLine (report, "Scaled Mesh Statistics");
		
		foreach (GameObject o in getScaleZero) {
			report = AppendLine (report, GetFullName (o) + " " + o.transform.localScale);
		}
		
		report = AppendLine (report, string.Empty);
		report = AppendLine (report, "Particle Statistics");
		int totalParticleSize = 0;
		foreach (ParticleSystem p in getParticles) {
			totalParticleSize += p.particleCount;
			report = AppendLine (report, p.renderer.material.shader.name.PadRight (40)
			                     + " Particle Count : " + p.particleCount
			                     + " name: " + GetFullName (p.gameObject));
			// Particle textures go into the same set as material textures, so a texture used by
			// both is reported once.
			textures.Add (p.renderer.material.mainTexture);
			
		}
		report = AppendLine (report, "Total Particles: " + totalParticleSize);
		report = AppendLine (report, string.Empty);
		report = AppendLine (report, "Texture Statistics");
		int totalTexMemoryEstimation = 0;
		int totalGraphicMemoryEstimation = 0;
		foreach (Texture tx in textures) {
			// Null entries and textures that are not Texture2D are skipped, so they add nothing to
			// either total.
			if (tx == null) {
				continue;
			}
			
			Texture2D t2d = tx as Texture2D;
			if (t2d == null) {
				continue;
			}
			// A 256x256 texture gives 65536 / 2 = 32768, and in RGBA32 that becomes 32768 * 8 =
			// 262144.
			int textureMemory = (t2d.height * t2d.width) / 2;
			if (t2d.format == TextureFormat.RGBA32) {
				textureMemory *= 8;
			}
			totalTexMemoryEstimation += textureMemory;
			// This second total ignores the format: width times height times 8, so 524288 for any
			// 256x256 texture.
			totalGraphicMemoryEstimation += t2d.height * t2d.width * 8;
			
			report = AppendLine (report, "Texture name: " + t2d.name.PadRight (30) + " "
			                     + " memory size: " + textureMemory
			                     + " " + t2d.format 
			                     + " height: " + t2d.height
			                     + " width: " + t2d.width);

		}
		report = AppendLine (report, "Total Texture Memory: " + totalTexMemoryEstimation + " " 
		                     + "Graphic Memory: " + totalGraphicMemoryEstimation);
		Debug.Log (report);
	}
}
