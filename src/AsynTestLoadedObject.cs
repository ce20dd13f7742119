using UnityEngine;

public class AsynTestLoadedObject : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		int a =0;
		// Blocks the main thread for 100 million iterations and logs every 10 million; the int sum
		// overflows and wraps.
		for(int i=0;i<100000000;i++){
			a+=i;
			if(i%10000000==0){
				Debug.Log("a : "+a+" i = "+i);
			}	
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
