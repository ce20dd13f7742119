/*
 * Swings the follow camera into a side view for a tunnel section and back out again.
 * StartTunnelSideGame saves the camera's far clip plane and the follow camera's yaw, distance,
 * heightBackUp and offset z. It then tweens those properties to fixed tunnel values with HOTween.
 * EndTunnelSideGame restores the far clip at once and tweens the saved values back. The saved
 * fields are only right if every start is followed by an end before the next start.
 */
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class TunnelSideGameManager : MonoBehaviour
{
    private float yawBackup;
    private float distanceBackup;
    private float heightBackup;
    private float localOffsetZBackup;
    private float cameraFarClipBackup;

    /// <summary>
    /// Blocks a second start while inside, which would otherwise overwrite the backups with tunnel
    /// values.
    /// </summary>
    private bool inTunnel;

    private float transitionTime = 0.8f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void StartTunnelSideGame()
    {
        Debug.Log("tunnel start");

        if (inTunnel)
            return;

        inTunnel = true;

        var followCamera = Player.sharedPlayer().roadFollower.followCamera;
        
        // camera change in tunnel
        cameraFarClipBackup = Camera.main.farClipPlane;
        // The far clip drops to 400 at once, without a tween.
        Camera.main.farClipPlane = 400;

        // Tween length shrinks as road speed grows: at speed 25 the factor is 1, so each tween
        // takes 0.8 s.
        var timeScale = 1 / (Player.sharedPlayer().roadFollower.speed / 25);

        yawBackup = followCamera.yaw;
        HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("yaw", -35));

        distanceBackup = followCamera.distance;
        // makes sure the player don't hit the wall
        HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("distance", -25.5f));

        heightBackup = followCamera.heightBackUp;
        HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("heightBackUp", 0));

        localOffsetZBackup = followCamera.localOffsetAfterAiming.z;
        HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("localOffsetAfterAiming", new Vector3(0, 0, 5)));    // offset Z = 5m
    }

    public void EndTunnelSideGame()
    {
        inTunnel = false;

        var followCamera = Player.sharedPlayer().roadFollower.followCamera;

        // camera back from tunnel
        Camera.main.farClipPlane = cameraFarClipBackup;

        var timeScale = 1 / (Player.sharedPlayer().roadFollower.speed / 25);

        HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("yaw", yawBackup));
        HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("distance", distanceBackup));
        HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("heightBackUp", heightBackup));
        // Only z was saved, so the offset comes back with x and y set to 0.
        HOTween.To(followCamera, transitionTime * timeScale, new TweenParms().Prop("localOffsetAfterAiming", new Vector3(0, 0, localOffsetZBackup)));
    }

    public bool GetIsInTunnel()
    {
        return inTunnel;
    }
}
