/*
 * Spins the object named Spinner without end and draws two buttons. The load button streams a
 * scene in additively, then moves its HomePageTest object under the first child of MainUIRoot; the
 * test button only logs.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class AsyncTest : MonoBehaviour {


	void Start () {
		GameObject spin = GameObject.Find("Spinner");
		// The rotation is relative and the loops are incremental, so the object turns 10 more
		// degrees every 0.2 seconds, about 50 degrees per second.
		HOTween.To(spin.transform, 0.2f, new TweenParms().Prop("localRotation", Quaternion.Euler(0,0,10.0f),true).Loops(-1, LoopType.Incremental)
		           .Ease(EaseType.Linear));
	}
	
	void OnGUI()  
	{  
		
		
		if ( GUI.Button( new Rect( 100.0f, 100.0f, 100.0f, 100.0f), "load" ) )  
		{  
			StartCoroutine(loadObject());
         }
		
		if ( GUI.Button( new Rect( 300.0f, 100.0f, 100.0f, 100.0f), "test" ) )  
		{  
			Debug.Log("a a a ");
         }
	}
	
	IEnumerator loadObject() {
		AsyncOperation async = Application.LoadLevelAdditiveAsync("TestAdditiveLoad");		
		yield return async;
		Debug.Log("Loading complete");
		
		GameObject homePage = GameObject.Find("HomePageTest");
		homePage.transform.parent =GameObject.Find("MainUIRoot").transform.GetChild(0);
		homePage.transform.localScale =Vector3.one;
		homePage.transform.localPosition =Vector3.one;
	}
}
