using UnityEngine;

public class PropertyControler : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_RANK_SHOW);
				NotificationCenter.DefaultCenter.AddObserver (this, NotificationConstant.UI_RANK_HIDE);
		}

		// Update is called once per frame
		void Update ()
		{
		
		}

		/// <summary>
		/// Child 3 is the rank view, toggled only by these two methods.
		/// </summary>
		void RankShow ()
		{
				transform.GetChild (3).gameObject.SetActive (true);
		}

		void RankHide ()
		{
				transform.GetChild (3).gameObject.SetActive (false);
		}

		
}
