/*
 * Shows the user's stamina. The first child's label reads MAX at five, +N above five, or an mm:ss
 * countdown below five. The second child holds up to five water dot prefabs in a row. The
 * GetWaterColdTime coroutine updates the countdown once a second.
 */
using UnityEngine;
using System.Collections;

public class UIStaminaControl : MonoBehaviour {
	
	private const int MAX_STAMINA = 5;
	private int stamina;
	private float waterStartPostitionX = -256.5f;
	private float waterStartPostitionY = -0.9f;
	private float waterInterval = 24;

	// Use this for initialization
	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_REFRESH_STAMINA_COUNT, null);
		RefreshStaminaCount();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void RefreshStaminaCount()
	{
		stamina = ServiceFactory.SharedFactory.GetUserInfoService().GetStrengthCount();
		string count = stamina.ToString();
		if(stamina == MAX_STAMINA)
		{
			count = "MAX";
			// Stopping the countdown keeps it from overwriting the MAX or +N text.
			StopCoroutine("GetWaterColdTime");
			transform.GetChild(0).GetComponent<UILabel>().text = count;
		}
		else if(stamina > MAX_STAMINA)
		{
			count = "+" + (stamina - MAX_STAMINA);
			StopCoroutine("GetWaterColdTime");
			transform.GetChild(0).GetComponent<UILabel>().text = count;
		}
		else if(stamina < MAX_STAMINA) 
		{
			StartCoroutine("GetWaterColdTime");
		}
		
		Transform waterPanel = transform.GetChild(1);
		// At or over the cap with five dots already present, the row is kept as is.
		if( stamina >= MAX_STAMINA && waterPanel.childCount > MAX_STAMINA -1 ) {
			return;
		} 	
		
		for( int i=0; i<waterPanel.childCount; i++ ) { Destroy(waterPanel.transform.GetChild(i).gameObject); }
		// Destroy takes effect only at frame end, so detaching empties the panel at once before
		// new dots are added.
		waterPanel.DetachChildren();
		
		int countOfWater = stamina;
		if( countOfWater > MAX_STAMINA ) countOfWater = MAX_STAMINA;
		for( int i=0; i<countOfWater; i++ ) {			 
			GameObject waterDot = (GameObject)Instantiate(Resources.Load("UI/UIPrefab/WaterDot"));
		    waterDot.transform.parent = waterPanel;
			waterDot.transform.localScale = Vector3.one;
			// Each dot sits 24 units right of the last, e.g. i = 2 gives x = -256.5 + 48 = -208.5.
			waterDot.transform.localPosition = new Vector3( waterStartPostitionX+waterInterval*i, waterStartPostitionY, 0 );
		}
	}
	
	IEnumerator GetWaterColdTime()
	{
		while( true ) {
			int coldTime = ServiceFactory.SharedFactory.GetTimeService().GetCountDownRemainedDuration( UserInfoService.CD_STRENGTH_KEY );
			

			// Splits remaining seconds, e.g. 125 gives 02:05, and a negative seconds part shows as
			// 00.
			int min = coldTime/60;
			int second = coldTime%60;
			if(second < 0)
			{
				second = 0;
			}
			transform.GetChild(0).GetComponent<UILabel>().text = string.Format("{0:D2}",min)+":"+string.Format("{0:D2}",second);
			
			yield return new WaitForSeconds(1.0f);
		}
	}
}
