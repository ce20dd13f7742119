/*
 * Handles the coin, diamond and stamina shortage dialogs (children 0 to 2) and a purchase-success
 * panel created from a prefab as child 3. Each Open*Market method posts a navigation request for
 * its market page, closes its dialog and posts UI_BUY_CARD_PANEL_HIDE. ShowPaySuccessPanel
 * replaces any earlier success panel, plays the purchase sound, and sets the icon and label from
 * the type, count and index in the notification data. InitializeData is called after the new panel
 * is parented, so the particle effect lands in that panel.
 */
using UnityEngine;
using System.Collections;

public class PayorController : MonoBehaviour
{

		private GameObject coinPanel;
	
		private GameObject diamondPanel;
	
		private GameObject staminaPanel;

		public static string BUY_INFOMATION_TYPE_KEY = "BUY_INFOMATION_TYPE_KEY";

		public static string BUY_INFOMATION_COUNT_KEY = "BUY_INFOMATION_COUNT_KEY";

		public static string BUY_INFOMATION_INDEX_KEY = "BUY_INFOMATION_INDEX_KEY";
	
		// Use this for initialization
		void Start ()
		{
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_COIN_SHORTAGE);
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_DIAMOND_SHORTAGE);
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_STAMINA_SHORTAGE);
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_SHOW_PAY_SUCCESS_PANEL);

				GameObject marketObject = GameObject.Find ("MarketPage");

				
				
				coinPanel = transform.GetChild (0).gameObject;
				diamondPanel = transform.GetChild (1).gameObject;
				staminaPanel = transform.GetChild (2).gameObject;

		
		}

		void InitializeData ()
		{
			
				// Child 3 is the success panel just added; the effect is added once per panel.
				if (transform.GetChild (3).FindChild ("GMCG2") == null) {
						GameObject ffff = (GameObject)Instantiate (Resources.Load ("particles/GMCG2"));
						ffff.name = "GMCG2";
						ffff.transform.parent = transform.GetChild (3).transform;
						ffff.transform.localScale = Vector3.one;
						ffff.transform.localPosition = Vector3.zero; 
				
				}
		}

		public void CoinShortage ()
		{
				coinPanel.SetActive (true);
		}

		public void DiamondShortage ()
		{
				diamondPanel.SetActive (true);
		}

		public void StaminaShortage ()
		{
				staminaPanel.SetActive (true);
		}

		/// <summary>
		///可执行开启动画
		/// </summary>
		private void ShowPaySuccessPanel (Notification buyInfomation)
		{
				//以前版本为了展示动画，要销毁所有页面，现在只需销毁上一个展示面板
				if (transform.childCount > 3) {
						// Destroy only takes effect later in the frame, so the old panels stay
						// children until the detach loop below; that keeps GetChild(3) in
						// InitializeData pointing at the new panel.
						for (int i = 3; i < transform.childCount; i++) {
								Destroy (transform.GetChild (i).gameObject);
						}
						// Only the old panels are detached; the shortage panels 0 to 2 stay its children.
						while (transform.childCount > 3) {
								transform.GetChild (3).parent = null;
						}
				}
		
				GameObject pay_success = Instantiate (Resources.Load ("PagePrefab/3-PaySuccessPanel")) as GameObject;
				pay_success.transform.parent = transform;
				pay_success.transform.localScale = Vector3.one;
				pay_success.transform.localPosition = Vector3.zero; 
				UIAudioController.sharedUIAudio ().buySuccessAudio.Play ();

				InitializeData ();
				UISprite texture = pay_success.transform.GetChild (0).GetChild (0).GetComponent<UISprite> ();
				UILabel typeNumLabel = pay_success.transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<UILabel> ();
		
				string type = buyInfomation.data [BUY_INFOMATION_TYPE_KEY].ToString ();
				string count = buyInfomation.data [BUY_INFOMATION_COUNT_KEY].ToString ();
				// int.Parse throws if the index isn't numeric; the index is appended to the sprite
				// name, so d011 with index 2 gives "zuanshi2".
				int index = int.Parse (buyInfomation.data [BUY_INFOMATION_INDEX_KEY].ToString ());
		
				pay_success.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<UILabel> ().text = count;
				// Type codes other than these three leave the prefab's label and sprite as they
				// were.
				if (type == "d010") {
						typeNumLabel.text = "金币";
						texture.spriteName = "jinbi" + index;
				} else if (type == "d011") {
						typeNumLabel.text = "钻石";
						texture.spriteName = "zuanshi" + index;
				} else if (type == "d012") {
						typeNumLabel.text = "水滴";
						texture.spriteName = "tili" + index;
				}
				// Sizes the sprite to its source image, then scales it by 1.4: 100x80 becomes
				// 140x112.
				texture.MakePixelPerfect (); 
				texture.width = (int)(texture.width * 1.4f);
				texture.height = (int)(texture.height * 1.4f);
		}
	
		public void OpenCoinMarket ()
		{
			
				Hashtable parameter = new Hashtable ();
				parameter.Add (NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.COIN_MARKET);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, parameter);
				coinPanel.SetActive (false);
				// The task panel is only told to hide its own shortage view when the flag shows
				// the request came from the task page.
				if (TaskPageController.isFromTaskPage) {
						NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_TASK_PANEL_COIN_SHORTAGE_HIDE);
				}

				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_BUY_CARD_PANEL_HIDE);
		}
	
		public void OpenDiamondMarket ()
		{
				
				Hashtable parameter = new Hashtable ();
				parameter.Add (NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.DIAMOND_MARKET);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, parameter);
				diamondPanel.SetActive (false);

				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_BUY_CARD_PANEL_HIDE);
		}
	
		public void OpenStaminaMarket ()
		{
				Hashtable parameter = new Hashtable ();
				parameter.Add (NavigationController.CURRENT_NAVIGATION_KEY, NavigationStep.STAMINA_MARKET);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_NAVIGATION_PAGE_SHOW, parameter);
				staminaPanel.SetActive (false);
				NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_BUY_CARD_PANEL_HIDE);
		}
	
}
