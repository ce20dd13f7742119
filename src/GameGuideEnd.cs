/*
 * When the object named PlayerNoumenon enters this trigger, starts tweening the shared player's
 * clockScale to zero over 4 seconds and at once posts the challenge-page notification.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameGuideEnd : MonoBehaviour

{
    // Use this for initialization
    void Start()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            Debug.Log("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
            HOTween.To(Player.sharedPlayer(),4,new TweenParms().Prop("clockScale",0));
            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CHALLENGE_PAGE_SHOW);
        }
    }
}
