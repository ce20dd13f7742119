/*
 * Listens for the show and hide notifications that FishFarShow and FishFarHide post when the
 * player enters their triggers, and switches its first child on or off to match.
 */
using UnityEngine;

public class FishFarChanger : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SHOW_FISH_FAR);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_HIDE_FISH_FAR);
    }

    private void ShowFishFar()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }

    private void HideFishFar()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
