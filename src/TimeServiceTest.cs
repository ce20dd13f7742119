using UnityEngine;
using System.Collections;

public class TimeServiceTest : MonoBehaviour {
	TimeService    timeService = new TimeService();
	// Use this for initialization
	void Awake() {
				// This clears Unity's own PlayerPrefs in Awake, before Start runs, not the
				// PreviewLabs store.
				PlayerPrefs.DeleteAll ();
		}
	// Use this for initialization
	void Start () {
		print ("存储3次抽卡");
				
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
		
		}
	}
	IEnumerator TimeService()
	{
		yield return new WaitForSeconds(5.0f);
		int   count=timeService.GetCountDownAmount("Time");
		print ("还能抽奖的次数" + count);
	}
}
