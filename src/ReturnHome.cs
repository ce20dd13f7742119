/*
 * On click hides the player-select control and the role panel, clears UIStageItemMove.isOnDrag and
 * posts UI_PLAYERPAGE_AND_HOME.
 */
using UnityEngine;

public class ReturnHome : MonoBehaviour
{
	public GameObject playerListControlActive;
	public GameObject uiPlayerSelectControl;
	public GameObject rolePanel;

	private void Start ()
	{

	}

	private void Update ()
	{

	}

	private void OnClick ()
	{
		uiPlayerSelectControl.SetActive (false);
		rolePanel.SetActive (false);
		UIStageItemMove.isOnDrag = false;

		NotificationCenter.DefaultCenter.PostNotification (this, NotificationConstant.UI_PLAYERPAGE_AND_HOME);
	}
}
