/*
 * Builds a six-entry int-to-float table and a nested table holding it, then logs 0.1 and 0.3 on
 * Start.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdateData : MonoBehaviour {
    public UpdateData()
    {

    }
	void Start ()
	{
        Dictionary<int, float> dic = new Dictionary<int, float>();
        dic.Add(1, 0.1f);
        dic.Add(2, 0.3f);
        dic.Add(3, 0.5f);
        dic.Add(4, 0.7f);
        dic.Add(5, 0.9f);
        dic.Add(6, 1.1f);

        Debug.Log(dic[1]);


        Dictionary<int, Dictionary<int,float>> dic2 = new Dictionary<int, Dictionary<int, float>>();
	    // dic2 stores a reference to dic, so dic2[1][2] reads the same 0.3.
	    dic2.Add(1,dic);
        Debug.Log(dic2[1][2]);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    
}
