/*
 * Pooled road piece that slides its second child by a relative offset over moveTime once Move is
 * called. Awake saves that child's position and looks up optional hazard components; Reset
 * restores the position, resets each hazard present and records the local y from the spawn
 * transform. The moved flag, readable through IsMoved, is set by Move and cleared by Reset.
 */
using UnityEngine;
using Holoville.HOTween;

public class SideMover : PoolObjectBehavior {
	
	public float yOffset;
	
	public float xOffset = -10f;

    public float moveTime = 2f;

    private Vector3 positionBackup;
	
	private SideSharkBite sideSharkBite;
	
	private RoadFallDown roadFallDown;
	
	private DominoRoad dominoRoad;
	
	private RockFall rockFall;
	
	private RoadShakeDown roadShakeDown;

    protected float localY;

    private bool moved = false;

	// Use this for initialization
	void Start () {
	}

    void Awake() {
        positionBackup = transform.GetChild(1).localPosition;
        sideSharkBite = GetComponent<SideSharkBite>();
        roadFallDown = GetComponent<RoadFallDown>();
        dominoRoad = GetComponent<DominoRoad>();
        rockFall = GetComponent<RockFall>();
        roadShakeDown = GetComponent<RoadShakeDown>();
    }

    public override void Reset(Transform bornTransform, Transform localTransform) {
        this.transform.GetChild(1).localPosition = this.positionBackup;
        if (this.sideSharkBite != null) {
            this.sideSharkBite.biteStarted = false;
        }
        if (this.roadFallDown != null) {
            this.roadFallDown.Reset();
        }
        if (this.dominoRoad != null) {
            this.dominoRoad.Reset();
        }
        if (this.rockFall != null) {
            this.rockFall.Reset();
        }
        if (this.roadShakeDown != null) {
            this.roadShakeDown.Reset();
        }

        // Taken from localTransform, not from this object's own position.
        this.localY = localTransform.localPosition.y;
        this.moved = false;
    }

    public bool IsMoved() {
        return this.moved;
    }

    public void Move() {
        this.moved = true;

		// The true flag makes the offset relative, so a child at (1, 0, 0) with xOffset -10 ends
		// at (-9, yOffset, 0).
		HOTween.To(transform.GetChild(1), moveTime,
                    new TweenParms()
                    .Prop("localPosition", new Vector3(xOffset, yOffset, 0f), true)
                    .OnComplete(OnMoveComplete));

		if (dominoRoad != null) {
			dominoRoad.ShowDomino();
		}
	}



	private void OnMoveComplete() {
		if (yOffset != 0.0f) {
			// The up or down sound follows the sign of yOffset; the piece named AS_L_thinN plays
			// neither.
			if (yOffset > 0.0f && this.name!="AS_L_thinN") {
                Player.sharedPlayer().obstacleUpAudio.Play();
			} else if (yOffset < 0.0f && this.name!="AS_L_thinN") {
                Player.sharedPlayer().obstacleDownAudio.Play();
			}
		}

        // Pieces with RoadFallDown hide the moved child once the slide ends.
        if (this.roadFallDown != null) {
            transform.GetChild(1).gameObject.SetActive(false);
        }

        if (this.rockFall != null) {
            rockFall.PlayEffect();
        }
	}

	// Update is called once per frame
	void Update () {
	}

    public float GetLocalY() {
        return this.localY;
    }
}
