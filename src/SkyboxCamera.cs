/*
 * Each frame this sets the camera's rotation from the SkyBoxRotation Euler angles, in edit mode
 * too, so changes made through the setter or the inspector show at once.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SkyboxCamera : MonoBehaviour
{

    public Vector3 SkyBoxRotation;
    Camera SkyCamera;

    void Start()
    {
        SkyCamera = GetComponent<Camera>();
    }

    public void SetSkyBoxRotation(Vector3 rotation)
    {
        SkyBoxRotation = rotation;
    }

    void Update()
    {
        SkyCamera.transform.rotation = Quaternion.Euler(SkyBoxRotation);
    }
}
