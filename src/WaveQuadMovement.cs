/*
 * Moves a pooled group of up to four child quads in repeating wave cycles along the local x and z
 * axes. Reset randomizes each child's scale, depth within the group and x offset, draws extra
 * travel per child, and shows child 3 on some resets. Update starts a cycle through goForward
 * every moveTimeForward + moveTimeBackward seconds, eases every child forward over moveTimeForward
 * and then back over moveTimeBackward, and idles until the next cycle. startPositions and
 * endPositions hold the ends of the current leg per child and are shared by goForward and both
 * legs.
 */
using UnityEngine;

public class WaveQuadMovement : PoolObjectBehavior {
    
    /// <summary>
    /// Random.Range with ints excludes the maximum, so Reset draws values from 1 to 4.
    /// </summary>
    private int randomParticle = 5;
    
    public float scale = 2f;
    public float scaleTime = 0.5f;
    public float scaleRandomness = 0f;
    
    public float left;
    public float right;
    
    public float leftRightRandomness;
    private float[] leftRightRandomArray;
    
    public float zRandomness;
    private float[] zRandomArray;
    
    private float[] scaleRandomArray;
    
    public float moveTimeForward = 2f;
    public float moveTimeBackward = 2f;
    
    public float waveGroupLength = 16f;
    public float WaveXPositionRandomness = 0f;
    
    public float forward = 10f;
    public float backward = 5f;
    
    private float tweenDuration = -1f;
    
    private Vector3[] startPositions;
    private Vector3[] endPositions;
    
    private bool isForwarding;
    
    private float duration;
    
    private bool alive;
    
    private bool scaleReverse;
    private float scaleDuration;

    /// <summary>
    /// Eases each axis separately from b by the change c with a duration of 1, so t is the
    /// normalized leg time.
    /// </summary>
    private Vector3 easeInOutSine(float t, Vector3 b, Vector3 c) {
        return new Vector3( Quad.EaseInOut( t, b.x, c.x,1 ),
                            Quad.EaseInOut( t, b.y, c.y,1 ),
                            Quad.EaseInOut( t, b.z, c.z,1 )
        );
    }
    
    void Awake() {
    }
    
    void Update() {
        
        if (alive) {
            
            // A duration of -1 marks the first frame after Reset. Otherwise the period is
            // subtracted instead of zeroed, which keeps the overshoot so cycles stay on schedule.
            if (duration == -1 || duration > moveTimeForward + moveTimeBackward) {
                
                if (duration == -1) {
                    
                    duration = 0;
                }
                else {
                    
                    duration -= (moveTimeForward + moveTimeBackward);
                }
                
                goForward();
            }
            
            duration += Player.dt;
            tweenDuration += Player.dt;

            if (tweenDuration >= 0) {
                if (isForwarding) {
                    
                    float tweenPercentage = tweenDuration / moveTimeForward;

                    for (int i = 0; i < transform.childCount; i++) {
                        
                        // The per-child arrays are indexed by child, so the group may have at most
                        // four children.
                        transform.GetChild(i).localPosition = easeInOutSine(tweenPercentage, startPositions[i], endPositions[i] - startPositions[i]);
                    }
                    
                    if (tweenPercentage >= 1) {
                        
                        isForwarding = false;
                        tweenDuration = 0;
                        
                        for (int i = 0; i < transform.childCount; i++) {
                            
                            startPositions[i] = endPositions[i];
                            // The return leg starts at the forward end and subtracts the same
                            // random extras. Per cycle, each child therefore moves a net right -
                            // left in x and forward - backward in z; with the default forward of
                            // 10 and backward of 5, that is 5 units ahead each cycle.
                            endPositions[i] = new Vector3(startPositions[i].x - (left + leftRightRandomArray[i]), startPositions[i].y, startPositions[i].z - (backward + zRandomArray[i]));
                        }
                    }
                } else {

                    float tweenPercentage = tweenDuration / moveTimeBackward;

                    for (int i = 0; i < transform.childCount; i++) {
                        
                        transform.GetChild(i).localPosition = easeInOutSine(tweenPercentage, startPositions[i], endPositions[i] - startPositions[i]);
                    }
                    
                    if (tweenPercentage >= 1) {
                        
                        // The backward leg is done; the group stays idle until the next cycle
                        // start calls goForward.
                        tweenDuration = -1;
                    }
                }
            }
        }
    }

    public override void Reset(Transform bornTransform, Transform localTransform) {

        alive = true;

        duration = -1;
        tweenDuration = -1;

        isForwarding = false;

        // The arrays are created once with four slots and reused each time the pool resets the
        // object.
        if (leftRightRandomArray == null){
            int num = 4;
            leftRightRandomArray = new float[num];
            zRandomArray = new float[num];
            scaleRandomArray = new float[num];
            startPositions = new Vector3[num];
            endPositions = new Vector3[num];
        }
            for (int i = 0; i < transform.childCount; i++) {
            
                // Float Random.Range includes both ends; with a scaleRandomness of 0, every scale
                // is 1.
                scaleRandomArray[i] = Random.Range(0, scaleRandomness); 
                transform.GetChild(i).gameObject.transform.localScale = new Vector3(1f + scaleRandomArray[i],1f + scaleRandomArray[i],1f + scaleRandomArray[i]);

                leftRightRandomArray[i] = Random.Range(0, leftRightRandomness);
                zRandomArray[i] = Random.Range(0, zRandomness);

                float z = Random.Range(0, waveGroupLength);
                // x shifts by up to half of WaveXPositionRandomness either way and is added to the
                // current x, so the shift accumulates over resets. z is replaced by a value from 0
                // to waveGroupLength.
                float x = Random.Range(0, WaveXPositionRandomness) - (WaveXPositionRandomness/2); 

                transform.GetChild(i).localPosition = new Vector3(transform.GetChild(i).localPosition.x + x, transform.GetChild(i).localPosition.y, z);
            }

        int randomValue = Random.Range(1, randomParticle);
        // Child 3 is active with a 1 in 4 chance, so the group needs at least four children.
        if (randomValue == 1) {
            transform.GetChild(3).gameObject.SetActive(true);
        } else {
            transform.GetChild(3).gameObject.SetActive(false);
        }
    }
    
    public void goForward() {
        
        // Every cycle starts here, capturing each child's current position as the start of the
        // forward leg and adding right, forward and the child's random extras for its end.
        tweenDuration = 0;
        isForwarding = true;
        
        for (int i = 0; i < transform.childCount; i++) {

            Vector3 startPosition = transform.GetChild(i).transform.localPosition;

            startPositions[i] = startPosition;
            endPositions[i] = new Vector3(startPosition.x + right + leftRightRandomArray[i], startPosition.y, startPosition.z + forward + zRandomArray[i]); 
        }
    }
}
