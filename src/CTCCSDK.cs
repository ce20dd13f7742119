/*
 * Bridges the game to a static Java activity class on Android and to the game's notification
 * system. Payment, exit and more-games calls go out through AndroidJavaClass.CallStatic, while
 * Success, Cancel and Fail turn payment results back into UI notifications. One instance is made
 * lazily by the shared accessor and survives scene loads.
 */
using UnityEngine;
using System.Collections;

public class CTCCSDK : MonoBehaviour {
	AndroidJavaObject jaro;
	static CTCCSDK _sharedInstance;
	public static CTCCSDK SharedCTCCSDK{
		get{
			// Unity's object bool test also treats a destroyed component as missing, so a new
			// holder object is built whenever the old one is gone.
			if(!_sharedInstance){
				GameObject go = new GameObject("Default SharedCTCCSDK");
                DontDestroyOnLoad(go);
                _sharedInstance = go.AddComponent<CTCCSDK>();
			}
			return _sharedInstance;
		}	
	}
	public void Awake(){
		jaro = new AndroidJavaClass("com.belvomex.haidizongdongyuan.egame.MyUnityPlayerNativeActivity");
	}
	public void Init() {
	    
	}
	
	/// <summary>
	/// The string argument is not read; each result handler only posts its matching pay
	/// notification.
	/// </summary>
	public void Success(string useless) {
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_SDK_PAY_SUCCESS);
	}
	
	public void Cancel(string useless) {
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_SDK_PAY_CANCLE);
	}
	
	public void Fail(string useless) {
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_SDK_PAY_FAIL);
	}
	
	public void Pay(string billingIndex) {
		// Awake normally sets the Java class, but it is recreated here if still null before use.
		if(jaro==null){
			jaro = new AndroidJavaClass("com.belvomex.haidizongdongyuan.egame.MyUnityPlayerNativeActivity");
		}
		jaro.CallStatic("StartActivity0",billingIndex);
		
	}
	
	void Update() {
		if (Application.platform==RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if(jaro==null){
					jaro = new AndroidJavaClass("com.belvomex.haidizongdongyuan.egame.MyUnityPlayerNativeActivity");
				}
				jaro.CallStatic("MyExitCallBack");
			}
			
		}
	}
	
	public void AboutClick() {
		Hashtable info = new Hashtable();
		info.Add(ConmonPop.GENERAL_MESSAGE_KEY,"免责声明：本游戏版权归示例工作室所有，游戏中的文字，图片等内容均为游戏版权所有者的个人态度或立场，炫彩公司(中国电信)对此不承担任何法律责任.\n  \n  游戏名称：海底总动员 \n  版本：1.0 类型：跑酷  \n   客服电话:000-00000000  \n邮箱:support@studio.example");
		NotificationCenter.DefaultCenter.PostNotification(this,NotificationConstant.UI_GENERAL_POP,info);
	}
	
	public void MoreClick() {
		
		if(jaro==null){
			jaro = new AndroidJavaClass("com.belvomex.haidizongdongyuan.egame.MyUnityPlayerNativeActivity");
		}
		jaro.CallStatic("MyMoreGame");
	}
}
