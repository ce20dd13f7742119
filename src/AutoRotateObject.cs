/*
 * Spins the object about its up axis at 60 degrees per second and plays its idle1 animation back
 * and forth; a click pauses or resumes the spin.
 */
using UnityEngine;

public class AutoRotateObject : MonoBehaviour
{
	private bool	rotating;
	private float	speed = 50.0f;

	public	int dir = 1;

	// Use this for initialization
	void Start () {
		animation.GetClip("idle1").wrapMode = WrapMode.PingPong;
		animation.Play("idle1");

		speed = speed + UnityEngine.Random.Range(-10f, 10f);

		rotating = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (rotating)
		{
			transform.Rotate(Vector3.up * 60f * Time.deltaTime * dir);
		}
		
	}

	void OnMouseDown()
	{
		rotating = !rotating;
		
		if (rotating)
		{
			// Each resume flips dir, so the spin reverses.
			dir = (dir < 0 ? 1 : -1);
		}
	}
}
