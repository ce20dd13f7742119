// Stand-in for NGUI's UIAnchor: only switched on and off; there is no screen to anchor to.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
