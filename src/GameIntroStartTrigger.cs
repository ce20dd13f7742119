/*
 * When PlayerNoumenon enters, HOTween tweens the player's clockScale to 0.2 over 0.2 seconds. The
 * trigger then stores introType on the player and posts the matching intro notification: 0 left, 1
 * right, 2 up, 3 down.
 */
using UnityEngine;
using Holoville.HOTween;

public class GameIntroStartTrigger : MonoBehaviour
{
    /// <summary>
    /// Set per trigger instance. Values outside 0..3 still slow the player and set its intro type,
    /// but post no notification.
    /// </summary>
    public int introType;
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "PlayerNoumenon") {
			HOTween.To(Player.sharedPlayer(), 0.2f, new TweenParms().Prop("clockScale", 0.2f));
			Player.sharedPlayer().setIntroType(this.introType);

            if (introType == 0)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_LEFT);
            }
            else if (introType == 1)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_RIGHT);
            }
            else if (introType == 2)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_UP);
            }
            else if (introType == 3)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_DOWN);
            }
		}
	}
}
