// Stand-in for tk2d's tk2dUIItem: the tk2d UI click target; src only finds and destroys it.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
}
