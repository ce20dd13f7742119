/*
 * Shows two kinds of pop-up under this object: a queued message dialog at child 0 and a
 * short-lived floating notice at child 1. Start registers this component for four notification
 * kinds. GeneralPop and GeneralPopSimple add text to the shared messages queue, and
 * GeneralPopClose takes it off again. passShowSimpleMessage posts UI_SIMPLE_PANEL_SHOW with a
 * Hashtable whose three keys SimplePanelShow reads back. The two tween fields let a new notice
 * stop the fade of the previous one.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections.Generic;

public class ConmonPop : MonoBehaviour
{

		GameObject simplePanel;

		public static string SIMPLE_MESSAGE_KEY = "SIMPLE_MESSAGE_KEY";

		public static string SIMPLE_IS_LOCAL_KEY = "SIMPLE_IS_LOCAL_KEY";

		public static string SIMPLE_MESSAGE_VECTOR3_KEY = "SIMPLE_MESSAGE_VECTOR3_KEY";

		public static string GENERAL_MESSAGE_KEY = "GENERAL_MESSAGE_KEY";

		/// <summary>
		/// First-in, first-out queue of dialog texts whose head is the one on screen;
		/// GeneralPopClose must only run while it holds an item, since RemoveFirst on an empty
		/// LinkedList throws.
		/// </summary>
		private LinkedList<string> messages = new LinkedList<string> ();
	
		// Use this for initialization
		void Start ()
		{
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_GENERAL_POP);
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_GENERAL_POP_SIMPLE);
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_CONTROL_POP_CONTROLLER);		
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_SIMPLE_PANEL_SHOW);
				// Child order matters: child 0 is the dialog and child 1 is this notice panel,
				// which SimplePanelShow also reaches by index when it positions it.
				simplePanel = transform.GetChild (1).gameObject;
		}


		/// <summary>
		/// Kept so a new notice can Kill the running tweens; both fields are set together and
		/// cleared together in SimplePanelActualHide.
		/// </summary>
		private Tweener tweenlabel;
		private Tweener tweenBG;
		/// <summary>
		/// Runs as the OnComplete callback of the label fade; nulling the tweens lets the next
		/// SimplePanelShow skip the Kill calls.
		/// </summary>
		public void SimplePanelActualHide ()
		{
				
				tweenlabel = null;
				tweenBG = null;
				simplePanel.SetActive (false);

		}

		
		// Update is called once per frame
		void Update ()
		{

		}


		public void ControlPopController ()
		{
				// Flips the dialog's visibility without touching the queue.
				if (!transform.GetChild (0).gameObject.activeSelf) {
						transform.GetChild (0).gameObject.SetActive (true);
				} else {

						transform.GetChild (0).gameObject.SetActive (false);

				}
		}

		public void GeneralPopClose ()
		{

				// Example: queue ["a","b"] becomes ["b"] and the label switches to "b"; the next
				// close empties it and hides the dialog.
				messages.RemoveFirst ();
				if (messages.Count == 0) {
						transform.GetChild (0).gameObject.SetActive (false);
				} else {
						GameObject obj = transform.GetChild (0).gameObject;
						obj.transform.GetChild (0).GetComponent<UILabel> ().text = messages.First.Value;
				}
		}

		public void GeneralPopSimple ()
		{
			
				GeneralPop (null);
				
		}

		public void GeneralPop (Notification notif)
		{

				// Without notification data, a fixed default text is queued instead.
				if (notif != null && notif.data != null) {
						messages.AddLast (notif.data [GENERAL_MESSAGE_KEY].ToString ());
				} else {
						messages.AddLast ("官人别急嘛，还没做完...");
				}
				// The dialog's label is only written when the new message is the sole entry;
				// otherwise the message waits until earlier ones are closed.
				if (messages.Count == 1) {
						GameObject obj = transform.GetChild (0).gameObject;
						if (notif != null && notif.data != null) {
								obj.transform.GetChild (0).GetComponent<UILabel> ().text = notif.data [GENERAL_MESSAGE_KEY].ToString ();
						} else {
								obj.transform.GetChild (0).GetComponent<UILabel> ().text = "官人别急嘛，还没做完...";
						}
						if (!obj.activeSelf) {
								obj.SetActive (true);
						} else {
								obj.SetActive (false);
						}
				}
			

		}

		/// <summary>
		/// isLocal true places the notice in its parent's local coordinates, and false uses world
		/// coordinates.
		/// </summary>
		public static void passShowSimpleMessage (Component sender, Vector3 position, string simpleMessage, bool isLocal = true)
		{

				Hashtable parameter = new Hashtable ();
				parameter.Add (SIMPLE_MESSAGE_KEY, simpleMessage);
				parameter.Add (SIMPLE_MESSAGE_VECTOR3_KEY, position);
				parameter.Add (SIMPLE_IS_LOCAL_KEY, isLocal);

				NotificationCenter.DefaultCenter.PostNotification (sender, NotificationConstant.UI_SIMPLE_PANEL_SHOW, parameter);
		}


		public void SimplePanelShow (Notification notif)
		{
				simplePanel.SetActive (true);
				// Resets alpha to 1 and scale to 0.8 so each notice restarts the grow-and-fade
				// sequence, even if a previous one was mid-fade.
				simplePanel.transform.GetChild (0).GetChild (0).transform.GetComponent<UILabel> ().alpha = 1f;
				simplePanel.transform.GetChild (0).GetChild (1).transform.GetComponent<UISprite> ().alpha = 1f;
				simplePanel.transform.GetChild (0).GetChild (0).transform.localScale = new Vector3 (.8f, .8f, .8f);
				simplePanel.transform.GetChild (0).GetChild (1).transform.localScale = new Vector3 (.8f, .8f, .8f);

				// Unboxing casts: the data must hold a Vector3 and a bool under these keys, as
				// passShowSimpleMessage builds it.
				Vector3 position = (Vector3)notif.data [SIMPLE_MESSAGE_VECTOR3_KEY];
				bool isLocal = (bool)notif.data [SIMPLE_IS_LOCAL_KEY];
				if (isLocal) {
						transform.GetChild (1).GetChild (0).transform.localPosition = position;
				} else {

						transform.GetChild (1).GetChild (0).transform.position = position;

				}
				simplePanel.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().text = notif.data [SIMPLE_MESSAGE_KEY].ToString ();

				// Background padding around the label: a 200x40 label gives a 295x70 background.
				simplePanel.transform.GetChild (0).GetChild (1).GetComponent<UISprite> ().width = simplePanel.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().width + 95;
				simplePanel.transform.GetChild (0).GetChild (1).GetComponent<UISprite> ().height = simplePanel.transform.GetChild (0).GetChild (0).GetComponent<UILabel> ().height + 30;


				UILabel label = simplePanel.transform.GetChild (0).GetChild (0).transform.GetComponent<UILabel> ();
				UISprite bg = simplePanel.transform.GetChild (0).GetChild (1).transform.GetComponent<UISprite> ();

				if (tweenlabel != null) {
						tweenlabel.Kill ();
						tweenBG.Kill ();
				}

				// Grows the label and background to full scale over 0.2s; after a 1s delay both
				// fade out over 0.5s, and only the label fade triggers the hide. The fields end up
				// holding the fade tweens.
				tweenlabel = HOTween.To (label.transform, 0.2f, new TweenParms ().Prop ("localScale", Vector3.one).Ease (EaseType.Linear));
				tweenBG = HOTween.To (bg.transform, 0.2f, new TweenParms ().Prop ("localScale", Vector3.one).Ease (EaseType.Linear));

				// 隐藏时间
				tweenlabel = HOTween.To (label, 0.5f, new TweenParms ().Prop ("alpha", 0).Ease (EaseType.Linear).Delay (1f).OnComplete (SimplePanelActualHide));
				tweenBG = HOTween.To (bg, 0.5f, new TweenParms ().Prop ("alpha", 0).Ease (EaseType.Linear).Delay (1f));
					
				
		}


	

}
