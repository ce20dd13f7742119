/*
 * When the player comes within effectDistance of the road body at child 1, the first child of that
 * body shakes downward in a short yoyo tween, and the effect at child 2 shows, then hides again
 * after 2.8 s. effectStarted makes this fire once until Reset re-arms it.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections;

public class RoadFallDown : MonoBehaviour {

    private bool effectStarted = false;

    public float effectDistance = 100f;

    private GameObject effect;

    void Awake()
    {
        effect = transform.GetChild(2).gameObject;
    }

    void Start()
    {
    }

    public void Reset()
    {
        effectStarted = false;
        effect.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
    }

    void Update() 
    {
        if (Player.sharedPlayer() != null && !effectStarted && Vector3.Distance(transform.GetChild(1).transform.position, Player.sharedPlayer().transform.position) <= effectDistance)
        {
            // The move is 0.05 down, relative to the current spot, and back; 60 yoyo loops of 0.08
            // s last about 4.8 s.
            HOTween.To(transform.GetChild(1).GetChild(0).transform, 0.08f, new TweenParms().Prop("localPosition", new Vector3(0, -0.05f, 0), true).Loops(60, LoopType.Yoyo).Ease(EaseType.Linear));
            effectStarted = true;
            effect.SetActive(true);
            StartCoroutine(hideEffect());
        }
    }

    IEnumerator hideEffect()
    {
        yield return new WaitForSeconds(2.8f);
        effect.SetActive(false);
    }
}
