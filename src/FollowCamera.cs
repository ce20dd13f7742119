/*
 * Places a camera rig behind and above a target every LateUpdate, then swings it around the
 * target's parent by pitch and yaw. Awake makes three helper GameObjects that act as scratch
 * transforms. The target and camera poses are parented to a center copied from the target's
 * parent, so rotating the center carries both of them. SetupCameraByPosition derives distance and
 * height from where the rig stands, and AdjustCamera pushes clip and fog values to the scene.
 */
using UnityEngine;
using Holoville.HOTween;

public class FollowCamera : MonoBehaviour
{
    public float distance = 7;
    public float height = 3;
    public float heightBackUp = 3;
    public float jumpCameraTargetHeightRatio = 0.5f;
    public float jumpCameraHeightRatio = 0.7f;

    /// <summary>
    /// Apply subtracts this from distance and adds it to height, so it shifts the forward offset
    /// and the up offset by the same amount in opposite directions.
    /// </summary>
    public float backward;

    public float yaw;
    public float pitch;

    public Transform cameraTransform;
    public GameObject targetObject;

    private GameObject dummyTarget;
    private GameObject dummyCamera;
    private GameObject dummyCenter;

    public float cameraBaseFront;
    public float cameraBaseHeight;

    public float cameraFarClip = 110;
    public bool shouldFollowCamera = true;

    public Color fogColor;
    public float fogDensity;
    public float fogStart;
    public float fogEnd;

    public Vector3 localOffsetAfterAiming;

    public float skyboxRotationRatio = 0;
    public float skyboxRotationX = 0;

	public bool followPositionOnly;

    void Awake()
    {
        // When no rig is assigned, the parent of the main camera is moved instead, so the main
        // camera must have a parent.
        if (cameraTransform == null)
            cameraTransform = Camera.main.transform.parent;

        dummyTarget = new GameObject("dummy target");
        dummyCamera = new GameObject("dummy camera");
        dummyCenter = new GameObject("dummy center");
    }


    public void Start()
    {
		if(!followPositionOnly)
        {       
        	AdjustCamera();
        }
    }

    public void AdjustCamera()
    {
        Camera.main.farClipPlane = cameraFarClip;
        RenderSettings.fogColor = fogColor;
        RenderSettings.fogDensity = fogDensity;
        RenderSettings.fogStartDistance = fogStart;
        RenderSettings.fogEndDistance = fogEnd;

    }

    public void SetupCameraByPosition()
    {
        Vector3 changedVector = cameraTransform.forward.normalized;

        // Projects a point 10 units along the rig's view; a rig at y 5 with forward.y -0.3 gives a
        // point at y 2. The base offsets are that point relative to the Player object, and height
        // and distance are the rig's offset from that point.
        float cameraFinalHeight = cameraTransform.position.y + changedVector.y * 10;
        float cameraFinalLenth = cameraTransform.position.z + changedVector.z * 10;

        GameObject playerObj = GameObject.Find("Player");

        float cameraBaseHeight1 = cameraFinalHeight - playerObj.transform.position.y;
        float cameraBaseFront1 = cameraFinalLenth - playerObj.transform.position.z;


        cameraBaseFront = cameraBaseFront1;
        cameraBaseHeight = cameraBaseHeight1;


        float height1 = cameraTransform.position.y - cameraFinalHeight;
        float distance1 = cameraTransform.position.z - cameraFinalLenth;

        distance = distance1;
        height = height1;
        heightBackUp = height;
    }

    void Update()
    {
    }

    void Apply()
    {
        cameraTransform.position = targetObject.transform.position;
        cameraTransform.position += targetObject.transform.forward * (distance-backward);
        cameraTransform.position += targetObject.transform.up * (height+backward);

        // Turns the target's own orientation so that the view's forward points from the camera
        // toward the target.
        cameraTransform.rotation = Quaternion.FromToRotation(targetObject.transform.forward, targetObject.transform.position - cameraTransform.position) * Quaternion.LookRotation(targetObject.transform.forward, targetObject.transform.up);

        dummyCenter.transform.position = targetObject.transform.parent.position;
        dummyCenter.transform.rotation = targetObject.transform.parent.rotation;

        dummyTarget.transform.position = targetObject.transform.position;
        dummyTarget.transform.rotation = targetObject.transform.rotation;
        // Assigning the parent after setting the world pose keeps that pose, so rotating the
        // center below swings target and camera together around the parent's position.
        dummyTarget.transform.parent = dummyCenter.transform;

        dummyCamera.transform.position = cameraTransform.position;
        dummyCamera.transform.rotation = cameraTransform.rotation;
        dummyCamera.transform.parent = dummyCenter.transform;

        dummyCenter.transform.rotation = dummyCenter.transform.rotation * Quaternion.Euler(pitch, yaw, 0);

        cameraTransform.transform.position = dummyCamera.transform.position;
        cameraTransform.transform.rotation = dummyCamera.transform.rotation;

        // The aiming offset is built from the axes of the player's parent and is added after the
        // swung pose has been copied back.
        cameraTransform.transform.localPosition += localOffsetAfterAiming.x * Player.sharedPlayer().transform.parent.right + localOffsetAfterAiming.y * Player.sharedPlayer().transform.parent.up + localOffsetAfterAiming.z * Player.sharedPlayer().transform.parent.forward;
    
    }

    void LateUpdate()
    {
        if (!shouldFollowCamera)
            return;

        Apply();
    }
}
