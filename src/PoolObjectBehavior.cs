/*
 * Base for pooled objects that reset themselves; Start resets each one using its own transform.
 */
using UnityEngine;

public abstract class PoolObjectBehavior : MonoBehaviour
{
	public abstract void Reset (Transform bornTransform, Transform localTransform);

	private void Start ()
	{
		Reset (transform, transform);
	}
}
