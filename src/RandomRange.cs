using UnityEngine;

public class RandomRange : MonoBehaviour
{

	float time;
	float x = 0;
	float y = 0;
		// Use this for initialization
		void Start ()
		{
	
		}

		// Update is called once per frame
		void Update ()
		{
				time += Time.deltaTime;
				// Every 3 seconds a new random spot is picked; until the first pick, the object
				// sits at (0, 0).
				if(time >3){
			x = Random.Range(-219.7462f, 227.1326f);
			y = Random.Range(164.348f, 371.1679f);
				time = 0;
				}
				transform.localPosition = new Vector3(x, y, transform.localPosition.z);



		}
}
