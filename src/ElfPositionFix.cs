/*
 * When the guide index is 0, adds an "elfContainer" holder under the player's fourth child and
 * puts a pet8 prefab instance in it at a fixed local offset.
 */
using UnityEngine;

public class ElfPositionFix : MonoBehaviour {

    public void SetupElfPosition()
    {
		bool flag = ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 0;
		if(flag)
		{
			GameObject holder = new GameObject("elfContainer");
			holder.transform.parent = Player.sharedPlayer().transform.GetChild(3);
			holder.transform.localPosition = Vector3.zero;
	        GameObject tmp = (GameObject)Object.Instantiate(Resources.Load("pets/pet8"));
	        tmp.transform.parent = holder.transform;
	        tmp.transform.localPosition = new Vector3(-0.75f, 0, -1.15f);
		}
    }
}
