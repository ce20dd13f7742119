/*
 * After Suck is called, pulls this object toward the player's MagnetTrigger child, covering a
 * fraction of the remaining gap each frame. At first the pull weakens with distance. Once the
 * object's z in the player's parent frame drops below -1, a constant, stronger pull takes over
 * until Reset clears both flags.
 */
using UnityEngine;

public class Magnet : MonoBehaviour
{
    public  bool       isSuck;
    private bool       isFar;
    private GameObject magnet;

    public void Reset()
    {
        isSuck = false;
        isFar = false;
    }

    void Update()
    {
        if (isSuck == false)
            return;
        if (magnet == null)
        {
            // The trigger is looked up on the first active frame and kept across Reset.
            magnet = Player.sharedPlayer().gameObject.transform.FindChild("MagnetTrigger").gameObject;

        }

        // The pull scales with player speed; at speed 25 the scale is 1.
        float speedScale = Player.sharedPlayer().roadFollower.speed / 25.0f;

        if (isFar == false)
        {
            //原吸力
            float normalizedDist = Vector3.Distance(transform.position, magnet.transform.position) / 40;
            if (normalizedDist > 1.0f)
                normalizedDist = 1;
            float speedRatio = 1.0f - normalizedDist;

            //获取金币相对magnet的坐标
            var localMagnetPosition = Player.sharedPlayer().transform.parent.InverseTransformPoint(transform.position);
            // The check uses the player's parent frame, not world space.
            if (localMagnetPosition.z < -1.0f)
            {
                isFar = true;
            }
            else
            {
                // At distance 10, speed 25 and dt 0.02, the ratio is 0.75 and the rate 0.225, so
                // the object covers 22.5% of the gap. At a distance of 40 or more the ratio is 0
                // and the object stays put this frame.
                float changeRate = Player.dt * speedRatio * 15 * speedScale;
                transform.position = new Vector3(transform.position.x + (magnet.transform.position.x - transform.position.x) * changeRate,
                transform.position.y + (magnet.transform.position.y - transform.position.y) * changeRate,
                transform.position.z + (magnet.transform.position.z - transform.position.z) * changeRate);
            }
        }
        //进磁体范围后不管怎样吸
        else
        {
            // With dt 0.02 at speed 25 the rate is 0.5, so half the gap is closed each frame.
            float changeRate = Player.dt * 25 * speedScale;
            transform.position = new Vector3(transform.position.x + (magnet.transform.position.x - transform.position.x) * changeRate,
            transform.position.y + (magnet.transform.position.y - transform.position.y) * changeRate,
            transform.position.z + (magnet.transform.position.z - transform.position.z) * changeRate);
        }
    }

    public void Suck()
    {
        isSuck = true;
    }
}
