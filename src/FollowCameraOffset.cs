/*
 * Each frame sets the FollowCamera's backward distance from how far the player stands above sea
 * height, and leaves it unchanged while the player is below.
 */
using UnityEngine;

public class FollowCameraOffSet : MonoBehaviour {

    Player playerScript;
    float offSet; // 相机需要偏移的距离
    FollowCamera followCameraScript;

    public bool  isActive = true;
    public float property = 1;

	// Use this for initialization
	void Start ()
    {
        playerScript       = Player.sharedPlayer();
        followCameraScript = transform.GetComponent<FollowCamera>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // 当在水上轮滑的时候 把苟叫关了
        if (playerScript.transform.localPosition.y < Player.seaHeight)
        {
            // isActive is recomputed every frame, so a value set in the inspector does not last.
            isActive = false;
        }
        else
        {
            isActive = true;
        }

        if (!isActive)
        {
            return;
        }
        offSet = (Player.seaHeight - playerScript.transform.localPosition.y);
        // offSet is zero or negative here, so backward is zero or positive. A player 3 units above
        // the sea with property 1 gives backward 3. property must be nonzero.
        followCameraScript.backward = -(offSet / property);
	}
}
