// Stand-in for NGUI's UIButton: only looked up; clicks reach the object through UICamera.Notify.
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
