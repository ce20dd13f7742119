/*
 * Runs slot-lock and strength checks against the user info service from the shared factory on
 * Start, then logs the strength count every 30 seconds.
 */
using UnityEngine;

public class UserInfoServiceTest : MonoBehaviour {

	public float      duration;
	// Use this for initialization
	void Start () {
		                                       
		// Clears the stored SOLTS_KEY entry first so slot 0 reads its default, which is expected
		// to be locked.
		PreviewLabs.PlayerPrefs.DeleteKey("SOLTS_KEY");
		if(ServiceFactory.SharedFactory.GetUserInfoService().IsSlotLocked(0))
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in IsSlotLocked");
		}
		ServiceFactory.SharedFactory.GetUserInfoService().SetSlotLocked(1,true);
		if(ServiceFactory.SharedFactory.GetUserInfoService().IsSlotLocked(1))
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in SetSlotLocked");
		}

		// Clears all stored data so strength starts from its default, expected to be 5; adding -2
		// should then leave 3.
		PreviewLabs.PlayerPrefs.DeleteAll();
		if(ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount()==5)
		{
			Debug.Log("true");
		}
		else
		{
			Debug.Log("error in GetUserInfoService and CheckAndInitializeStrength");
		}

		ServiceFactory.SharedFactory.GetUserInfoService().AddStrengthCount(-2 , true);
		if(ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount()==3)
		{
			Debug.Log("true");
		}

		else
		{
			Debug.Log("error in AddStrengthCount");
		}
			
	}
	
	// Update is called once per frame
	void Update () 
	{
		duration+=Time.deltaTime;
		if(duration>=30f)
		{
			Debug.Log(ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount());
			duration=0;
		}
	
	}
}
