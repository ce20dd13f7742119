/*
 * Smooths the camera through turning paths and swings it for scripted sways. In Awake it registers
 * for the notifications that mark the start and finish of a turning path. While a turn is under
 * way, Update eases the player's CameraPositionX toward 0 in step with the road follower's turning
 * progress. StartTurnCamera saves the follow camera's yaw, pitch and backward and tweens them to
 * new values. EndTurnCamera tweens them back to the saved values, so it relies on StartTurnCamera
 * having run first.
 */
using UnityEngine;
using Holoville.HOTween;

public class TurningCamera : MonoBehaviour
{
    private RoadFollower roadFollower;
    private FollowCamera followCamera;
    private bool isTurning;
    private float cameraPositionXBackup;

    private float yawBackup;
    private float pitchBackup;
    private float distanceBackup;
    private float heightBackup;
    private float backwardBackup;
    private float localOffsetZBackup;

	public bool hasSwayedCamera;
	public bool hasEndSwayCamera;

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_START_ON_TURNING_PATH);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_FINISH_ON_TURNING_PATH);
    }

    // Update is called once per frame
    void Update()
    {
        if (isTurning)
        {
            // The road follower and its camera are looked up lazily on the first turning frame.
            if (roadFollower == null)
            {
                roadFollower = Player.sharedPlayer().roadFollower;
                followCamera = Player.sharedPlayer().roadFollower.GetComponent<FollowCamera>();
            }

            // This is a linear blend from the saved X to 0: with a backup of 2 and progress of
            // 0.25, X becomes 1.5.
            if (Player.sharedPlayer().isFreezeLeftRight())
                Player.sharedPlayer().CameraPositionX = cameraPositionXBackup + (0 - cameraPositionXBackup) * roadFollower.getTurningProgress();

            // The check uses 0.99 rather than 1, so progress that never reaches exactly 1 still
            // ends the turn.
            if (roadFollower.getTurningProgress() >= 0.99)
            {
                finishOnTurningPath();
            }
        }
    }

    private void startOnTurningPath()
    {
        isTurning = true;
        cameraPositionXBackup = Player.sharedPlayer().CameraPositionX;
    }

    private void finishOnTurningPath()
    {
        isTurning = false;
        Debug.Log("end turn");
        Debug.Log(Player.sharedPlayer().isFreezeLeftRight());
    }

    public void StartTurnCamera(float yaw, float pitch, float backward, float transitionTime)
    {
		hasSwayedCamera = true;
		
        FollowCamera tempFollowCamera = Player.sharedPlayer().roadFollower.followCamera;
        // Durations scale with 25 divided by speed: at speed 50, a 2 second transition runs for 1
        // second.
        float cameraTimeAdjustRatio = 1 / (Player.sharedPlayer().roadFollower.speed / 25);

        yawBackup = tempFollowCamera.yaw;
        HOTween.To(tempFollowCamera, transitionTime * cameraTimeAdjustRatio, new TweenParms().Prop("yaw", yaw));

        pitchBackup = tempFollowCamera.pitch;
        HOTween.To(tempFollowCamera, transitionTime * cameraTimeAdjustRatio, new TweenParms().Prop("pitch", pitch));

        backwardBackup = tempFollowCamera.backward;
        HOTween.To(tempFollowCamera, transitionTime * cameraTimeAdjustRatio, new TweenParms().Prop("backward", backward));



    }

    public void EndTurnCamera(float transitionTime)
    {
		hasEndSwayCamera = true;
		
        FollowCamera tempFollowCamera = Player.sharedPlayer().roadFollower.followCamera;
        float cameraTimeAdjustRatio = 1 / (Player.sharedPlayer().roadFollower.speed / 25);

        // Tweens back to the values saved by the last StartTurnCamera; if none has run, these
        // fields are still zero.
        HOTween.To(tempFollowCamera, transitionTime * cameraTimeAdjustRatio, new TweenParms().Prop("yaw", yawBackup));
        HOTween.To(tempFollowCamera, transitionTime * cameraTimeAdjustRatio, new TweenParms().Prop("pitch", pitchBackup));
        HOTween.To(tempFollowCamera, transitionTime * cameraTimeAdjustRatio, new TweenParms().Prop("backward", backwardBackup));


    }

}
