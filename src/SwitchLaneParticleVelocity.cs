/*
 * Pushes the lane-switch particles sideways. A left switch sets the emitter's local x velocity and
 * the animator's x force to 15, a right switch sets both to -15, and HOTween then fades each back
 * to 0. Update copies gravityX and forceX into the ParticleEmitter and ParticleAnimator every
 * frame, so the tweens only need to change those two fields. Start caches both components and
 * registers for the switch notifications.
 */
using UnityEngine;
using Holoville.HOTween;

public class SwitchLaneParticleVelocity : MonoBehaviour {

    public float gravityX;
    public float maxForceLeftRight = 15;
    public float maxForceX = 15;

    public float forceX;
    public float maxAngleUpwards  = 15;


    private Holoville.HOTween.Tweener tweenLeft;
    private Holoville.HOTween.Tweener tweenRight;

    public float timeFactor = 3;

    private ParticleEmitter emitter;
    private ParticleAnimator animator;

    void Start() {

        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);

        emitter = GetComponent<ParticleEmitter>();
        animator = GetComponent<ParticleAnimator>();
    }

    void Update() {

        // Only x is replaced; the emitter's current y and z velocity are kept.
        emitter.localVelocity = new Vector3(gravityX, emitter.localVelocity.y, emitter.localVelocity.z);
        animator.force = new Vector3 (forceX,0,0);
    }
    
    private void onSwitchLeft() {
        
        gravityX = maxForceLeftRight;

        Holoville.HOTween.Sequence sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
        // HOTween finds the field by the string "gravityX", so renaming the field breaks the
        // tween. The same value d = leftRightSpeed / timeFactor is passed as both duration and
        // delay. The velocity therefore holds 15 for d seconds and then falls linearly to 0 over
        // another d; with a leftRightSpeed of 0.3 and a timeFactor of 3, d is 0.1 s.
        sequence.Append(Holoville.HOTween.HOTween.To(this,Player.sharedPlayer().leftRightSpeed / timeFactor,"gravityX",0,false,Holoville.HOTween.EaseType.Linear,Player.sharedPlayer().leftRightSpeed / timeFactor));
        sequence.Play();

        forceX = maxForceX;

        Holoville.HOTween.Sequence sequence1 = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
        // Same timing as the velocity tween, applied by name to forceX.
        sequence1.Append(Holoville.HOTween.HOTween.To(this,Player.sharedPlayer().leftRightSpeed / timeFactor,"forceX",0,false,Holoville.HOTween.EaseType.Linear,Player.sharedPlayer().leftRightSpeed / timeFactor));
        sequence1.Play();

    }
    
    private void onSwitchRight() {

        // Mirror of onSwitchLeft with negated values and the same two tweens.
        gravityX = -maxForceLeftRight;

        Holoville.HOTween.Sequence sequence = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
        sequence.Append(Holoville.HOTween.HOTween.To(this,Player.sharedPlayer().leftRightSpeed / timeFactor,"gravityX",0,false,Holoville.HOTween.EaseType.Linear,Player.sharedPlayer().leftRightSpeed / timeFactor));
        sequence.Play();

        forceX = -maxForceX;

        Holoville.HOTween.Sequence sequence1 = new Holoville.HOTween.Sequence(new Holoville.HOTween.SequenceParms());
        sequence1.Append(Holoville.HOTween.HOTween.To(this,Player.sharedPlayer().leftRightSpeed / timeFactor,"forceX",0,false,Holoville.HOTween.EaseType.Linear,Player.sharedPlayer().leftRightSpeed / timeFactor));
        sequence1.Play();
    }
}
