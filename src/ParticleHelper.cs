/*
 * Restarts every particle system on the object and its children by stopping, then playing, each
 * one.
 */
using UnityEngine;

public class ParticleHelper
{
	public static void ResetAllParticles(GameObject obj)
	{
		ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem emitter in particles)
		{
			
			emitter.Stop();
			emitter.Play();
		}
	}
};
