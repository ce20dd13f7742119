using UnityEngine;

	/// <summary>
	/// Keeps the local y of the pooled object's layout transform each time it is reset from the
	/// pool.
	/// </summary>
	public class LocalYRecorder : PoolObjectBehavior
	{
		protected float localY;


		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		public float GetLocalY()
		{
			return localY;
		}

		public override void Reset(Transform bornTransform, 
		                           Transform localTransform)
		{
			// Stored on pool reset, so GetLocalY returns the layout value, not the current
			// position.
			localY = localTransform.localPosition.y;
		}
	}
