/*
 * Shows the first child while the badge level is below 3 and hides it otherwise, rechecking on
 * each pet button refresh notification.
 */
using UnityEngine;

public class PetButtonRefresh : MonoBehaviour
{
	public PetButtonRefresh ()
	{
	}

	private void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.UI_PET_BUTTON_REFRESH);
	}

	private void Update ()
	{
	}

	private void RefreshPetButton()
	{
		if(ServiceFactory.SharedFactory.GetBadgeService().GetBadgeLevel() < 3)
		{
			transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}
}
