/*
 * Shows or toggles the panel kept as this object's first child; showing it through
 * ShowPlayerUpgradePanel also raises the static UIStageItemMove.isOnDrag flag.
 */
using UnityEngine;

public class PlayerPanelControler : MonoBehaviour {

	void Start()
	{
		Debug.Log("是不是没用了 快点删除？："+gameObject.name);
	}

	void Update () {
	
	}

	public void ShowPlayerUpgradePanel()
	{
		transform.GetChild(0).gameObject.SetActive(true);
		UIStageItemMove.isOnDrag = true;
		Debug.Log("没用了快删除");
	}

	/// <summary>
	/// Flips the first child's active state, so each call undoes the previous one.
	/// </summary>
	public void PlayerActiveControler()
	{
		if (!transform.GetChild(0).gameObject.activeSelf)
		{
			transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			transform.GetChild(0).gameObject.SetActive(false);
		}
	}
}
