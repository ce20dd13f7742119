/*
 * Switches between a normal skybox at child 0 and a tunnel skybox at child 1, enabling one and
 * disabling the other. On Awake it registers with the notification center for the two skybox
 * notifications.
 */
using UnityEngine;

public class SkyboxSwitcher : MonoBehaviour
{

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SHOW_NORMAL_SKYBOX);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SHOW_TUNNEL_SKYBOX);
    }

    void Start()
    {
    }

    void Update()
    {

    }

    void ShowNormalSkybox()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);
    }

    void ShowTunnelSkybox()
    {
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
