/*
 * Records where a respawn point sits on a path and, in RelivePlayers, resets the shared player's
 * road follower to that path and proportion, then snaps the player to a lane and height.
 */
using UnityEngine;
     
public class RelivePointObject : PathAwareObject {
    public override void setBornPosition(Path _path, float _zProportion, UnityEngine.Vector3 _bornLocalPosition) {
        path = _path;
        zProportion = _zProportion;
        bornLocalPosition = _bornLocalPosition;
    }

    public void RelivePlayers() {
        RoadFollower followerScript = Player.sharedPlayer().roadFollower;
        if (followerScript != null) {
            followerScript.Reset();
            
            followerScript.enabled = activeAtStart;
            followerScript.setPath(path);
            followerScript.setCurrentProportion(zProportion);
            
            // Born x picks the lane with a dead zone of one unit each side: x = -1.5 goes left, x
            // = 0.8 stays in the middle.
            if (bornLocalPosition.x < -1.0f) {
                Player.sharedPlayer().putOnLeft();
            } else if (bornLocalPosition.x > 1.0f) {
                Player.sharedPlayer().putOnRight();
            } else {
                Player.sharedPlayer().setToMiddle();
            }
            
            // Only y comes from the born position; the player's current x and z are kept.
            Player.sharedPlayer().transform.localPosition = new Vector3(Player.sharedPlayer().transform.localPosition.x, bornLocalPosition.y, Player.sharedPlayer().transform.localPosition.z);
        }
    }
}
