/*
 * Keeps a shark model bobbing. Once its body at child 1 comes within biteAtDistance of targetX on
 * local x, it plays the bite animation a single time. After 0.2 s it plays the bite sound and
 * places a pooled particle on the body. biteStarted latches the bite, so it runs only once.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections;

public class SideSharkBite : MonoBehaviour {

    public bool biteStarted;

    public float targetX;

    public float biteAtDistance = 3f;

    private Animator animator;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        // This is an endless yoyo (-1 loops) that lifts the model 0.08 up and back every 0.75 s.
        HOTween.To(transform.GetChild(1).GetChild(0).transform, 0.75f, new TweenParms().Prop("localPosition", new Vector3(0, 0.08f, 0), true).Loops(-1, LoopType.Yoyo));
    }

    void Start()
    {
    }

    void Update() 
    {
        if (!biteStarted)
        {
            // For example, targetX 0 and a body x of 2.5 give 2.5 < 3, so the shark bites.
            if (Mathf.Abs(transform.GetChild(1).localPosition.x - targetX) < biteAtDistance)
            {
                animator.Play("bite");
                biteStarted = true;
                StartCoroutine(showEffect());
            }
        }
    }

    IEnumerator showEffect()
    {
        yield return new WaitForSeconds(0.2f);
        Player.sharedPlayer().sharkBiteAudio.Play();
        GameObject effect = ObjectPool.DefaultObjectPool.GetObjectFromPool("particles/sharkBite", null, null);
        ParticleHelper.ResetAllParticles(effect);
        effect.transform.parent = transform.GetChild(1);
        effect.transform.localPosition = new Vector3(-0.62f, -0.087f, -0.312f);
        effect.transform.localEulerAngles = new Vector3(0, -180f, -16f);
        effect.transform.localScale = new Vector3(0.058f, 0.075f, 0.199f);

        // A body on the positive x side mirrors the particle with a negative x scale and gives it
        // a different offset and tilt.
        if (transform.GetChild(1).transform.localPosition.x > 0)
        {
            effect.transform.localScale = new Vector3(-0.058f, 0.075f, 0.199f);
            effect.transform.localPosition = new Vector3(-0.572f, -0.09f, 0.25f);
            effect.transform.localEulerAngles = new Vector3(0, 0, 18.33f);
        }
        // The particle goes back to the pool one second after it is placed.
        ObjectPool.DefaultObjectPool.returnObjectToPoolWithDelay(effect, 1f);
    }
}
