using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// The swimmer. Sits on "PlayerNoumenon" under Momo (the object RoadFollower carries along the
/// road) and owns the lanes, the height, the score and coins, the power-up states and death.
/// Input: a swipe or the arrow keys; left/right change lane, up swims up, down dives.
/// </summary>
public class Player : MonoBehaviour {

	private static Player instance;

	public static Player sharedPlayer () {
		return instance;
	}

	// Lane offsets along the parent's right axis.
	public static float WIDTH_LEFT = -2.5f;
	public static float WIDTH_RIGHT = 2.5f;
	// Sea surface, in the parent's local y. The player swims at heightAboveWaypoint below it.
	public static float seaHeight = 0f;
	// Each relay adds this to the score multiplier.
	public static float TEAM_SCORE_MULTIPLIER_DELTA = 0.5f;
	// Frame time scaled by clockScale; every in-run timer steps with it.
	public static float dt;
	// Step used while a fixed-step section runs and by the coin simulation.
	public static float fixedDt = 1f / 30f;

	public float clockScale = 1f;

	public RoadFollower roadFollower;
	public LevelManager levelManager;
	public FlightStatus flightStatus;

	public AudioSource acceleratorAudio, dieRushLoopAudio, eatToolAudio, enlargeAudio, playerCrashAudio,
		magnetAudio, magnetLoopAudio, jieliAudio, obstacleFlyawayBoomAudio, obstacleFlyawayAudio,
		diamonRevivedAudio, numberIncreaseAudio, recordBrokenAudio, shieldCrushAudio, shieldAudio,
		obstacleUpAudio, obstacleDownAudio, sharkBiteAudio, coinAudio;

	public bool alive = true;
	public bool isPause;
	public bool isStop;
	public bool isControl;
	public bool isFlight;
	public bool inDieAnimation;
	public bool introPause;

	public float score;
	public int coin;
	public int coinMultiplier = 1;
	public float currentScoreMultiplier = 1f;
	public float SkillScoreMultiplier;
	public bool isUseGradeUp;
	public float inGameTime;
	public float extraExpInSkills;

	// Lanes. leftRightDuration is -1 when still, else the frames spent in the current move.
	public LeftRightStatus leftRightStatus = LeftRightStatus.MIDDLE;
	public LeftRightStatus lastLeftRightStatus = LeftRightStatus.MIDDLE;
	public int leftRightDuration = -1;
	public float leftRightSpeed = 0.2f;
	public float cameraLeftRightRatio = 0.6f;
	public float cameraLeftRightDelay = 0.05f;
	public bool isAutoTurning;
	public int autoTurnerGivenPos = -2;
	public bool shouldNotBounce;
	private bool freezeLeftRight;
	private float moveFromX, moveToX, moveTime;
	private Tweener camTweener;
	private float cameraPositionX;

	public float CameraPositionX {
		get { return cameraPositionX; }
		set {
			cameraPositionX = value;
			if (roadFollower != null && roadFollower.followCamera != null) {
				roadFollower.followCamera.localOffsetAfterAiming.x = value;
			}
		}
	}

	// Height.
	public float velocityY;
	public float gravity;
	public bool upFactorSwitch, downFactorSwitch;
	public float currentGroundLevel;
	public float nextGroundLevel;
	public bool shouldChangeCameraGround;
	public bool isInChangeCameraGroundTrigger;
	public bool isJumpingByAutoPilot;
	public float slopingVelocityYRatio;
	public float swimUpSpeed = 12f;
	public float diveSpeed = 10f;
	public float gravityForce = 14f;
	private float heightAboveWaypoint = -1f;
	private bool slopingUp, slopingDown, fallOnTurn;
	private float slopeTargetY;
	private bool canSwimDown = true;
	private bool fixedDtOn;

	// Power-ups and set pieces.
	public float deathRushDuration = -1f;
	public float deathRushTotalTime = 5f;
	public bool enlargeInvincible;
	public bool magnetBuff;
	public bool inShield;
	public bool skipReady;
	public bool justReturnedToRoad;
	public GameObject lastTopKeeperObject;
	public bool rebirthSwitchingToXiang;
	public bool hasSwitchedToXiang;
	public string xiangLevelName;
	public Path xiangPath;
	private float invincibleTime = -1f;
	private bool bossMod;
	private int introType = -1;
	private int topLevelCount;
	private float meters;
	private int distanceMark = 1;

	// Swipe input.
	public float swipeDistance = 40f;
	private Dictionary<int, Vector2> touchStart = new Dictionary<int, Vector2>();

	void Awake () {
		instance = this;
		// Every sound the level did not give gets a source of its own.
		foreach (System.Reflection.FieldInfo f in typeof(Player).GetFields()) {
			if (f.FieldType == typeof(AudioSource) && (AudioSource)f.GetValue(this) == null) {
				f.SetValue(this, gameObject.AddComponent<AudioSource>());
			}
		}
		Init ();
	}

	void Start () {
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_PAUSE_GAME);
		NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_RETURN_GAME);
	}

	void OnDestroy () {
		if (instance == this) {
			instance = null;
		}
	}

	/// <summary>
	/// Puts the player back to a fresh run: looks up its helpers and clears every run state.
	/// </summary>
	public void Init () {
		if (roadFollower == null) {
			roadFollower = GetComponent<RoadFollower>();
		}
		if (levelManager == null) {
			levelManager = GetComponent<LevelManager>();
		}
		if (flightStatus == null) {
			flightStatus = GetComponent<FlightStatus>();
		}
		alive = true;
		isStop = false;
		isPause = false;
		inDieAnimation = false;
		score = 0;
		coin = 0;
		coinMultiplier = 1;
		SkillScoreMultiplier = 0;
		foreach (UIScroreAddData d in ServiceFactory.SharedFactory.GetSkillService().GetPreGameScoreMultiplierDelta()) {
			SkillScoreMultiplier += d.uiScroreAddCount;
		}
		currentScoreMultiplier = 1f + SkillScoreMultiplier;
		meters = 0;
		distanceMark = 1;
		deathRushDuration = -1f;
		invincibleTime = -1f;
		leftRightStatus = LeftRightStatus.MIDDLE;
		lastLeftRightStatus = LeftRightStatus.MIDDLE;
		leftRightDuration = -1;
		velocityY = 0;
		gravity = 0;
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(0, heightAboveWaypoint, p.z);
	}

	void PauseGame () {
		isPause = true;
	}

	void ReturnGame () {
		isPause = false;
	}

	void Update () {
		dt = Time.deltaTime * clockScale;
		// A return to the road (TransmitToRoad) holds the obstacle manager back for one frame only.
		justReturnedToRoad = false;
		if (isPause || isStop || !alive) {
			return;
		}
		if (roadFollower != null && roadFollower.enabled) {
			roadFollower.UpdatePosition();
		}
		if (isControl) {
			ReadInput();
		}
		UpdateLeftRight();
		UpdateHeight();
		UpdateTimers();
		UpdateScore();
	}

	// ---------------------------------------------------------------- input

	void ReadInput () {
		if (Input.GetKeyDown(KeyCode.LeftArrow)) {
			SwipeLeft();
		} else if (Input.GetKeyDown(KeyCode.RightArrow)) {
			SwipeRight();
		} else if (Input.GetKeyDown(KeyCode.UpArrow)) {
			SwipeUp();
		} else if (Input.GetKeyDown(KeyCode.DownArrow)) {
			SwipeDown();
		}
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch(i);
			if (t.phase == TouchPhase.Began) {
				touchStart[t.fingerId] = t.position;
			} else if (touchStart.ContainsKey(t.fingerId) && (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Ended)) {
				Vector2 d = t.position - touchStart[t.fingerId];
				if (d.x * d.x + d.y * d.y >= swipeDistance * swipeDistance) {
					// One swipe per touch: the finger is forgotten once it has fired.
					touchStart.Remove(t.fingerId);
					if (Mathf.Abs(d.x) > Mathf.Abs(d.y)) {
						if (d.x < 0) SwipeLeft(); else SwipeRight();
					} else {
						if (d.y > 0) SwipeUp(); else SwipeDown();
					}
				} else if (t.phase == TouchPhase.Ended) {
					touchStart.Remove(t.fingerId);
				}
			}
		}
	}

	void SwipeLeft () {
		if (introType == 0) EndIntro();
		if (freezeLeftRight || leftRightStatus == LeftRightStatus.LEFT) return;
		MoveTo(leftRightStatus == LeftRightStatus.RIGHT ? LeftRightStatus.MIDDLE : LeftRightStatus.LEFT);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_LEFT);
	}

	void SwipeRight () {
		if (introType == 1) EndIntro();
		if (freezeLeftRight || leftRightStatus == LeftRightStatus.RIGHT) return;
		MoveTo(leftRightStatus == LeftRightStatus.LEFT ? LeftRightStatus.MIDDLE : LeftRightStatus.RIGHT);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_SWITCH_RIGHT);
	}

	void SwipeUp () {
		if (introType == 2) EndIntro();
		if (skipReady || isFlight || !IsOnGround()) return;
		velocityY = swimUpSpeed;
		gravity = -gravityForce;
	}

	void SwipeDown () {
		if (introType == 3) EndIntro();
		if (!canSwimDown || isFlight || skipReady) return;
		if (transform.localPosition.y > heightAboveWaypoint + 0.1f) {
			// Above the road: dive back down at once.
			velocityY = -diveSpeed * 2;
			gravity = -gravityForce;
		} else if (IsOnGround()) {
			velocityY = -diveSpeed;
			gravity = gravityForce;
		}
	}

	void EndIntro () {
		if (introPause || introType != -1) {
			introType = -1;
			introPause = false;
			HOTween.To(this, 0.2f, new TweenParms().Prop("clockScale", 1f));
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_INTRO_HIDE);
		}
	}

	public void setIntroType (int type) {
		introType = type;
	}

	public int getIntroType () {
		return introType;
	}

	// ---------------------------------------------------------------- lanes

	static float LaneX (LeftRightStatus s) {
		return s == LeftRightStatus.LEFT ? WIDTH_LEFT : (s == LeftRightStatus.RIGHT ? WIDTH_RIGHT : 0f);
	}

	void MoveTo (LeftRightStatus target) {
		lastLeftRightStatus = leftRightStatus;
		leftRightStatus = target;
		moveFromX = transform.localPosition.x;
		moveToX = LaneX(target);
		moveTime = 0;
		leftRightDuration = 0;
		if (camTweener != null) {
			camTweener.Kill();
		}
		camTweener = HOTween.To(this, leftRightSpeed, "CameraPositionX", moveToX * cameraLeftRightRatio, false, EaseType.EaseOutQuint, cameraLeftRightDelay);
		if (fallOnTurn && (slopingUp || slopingDown)) {
			EndSlope();
			gravity = -gravityForce;
		}
	}

	void UpdateLeftRight () {
		if (leftRightDuration == -1) return;
		moveTime += dt;
		leftRightDuration++;
		float k = Mathf.Clamp01(moveTime / leftRightSpeed);
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Lerp(moveFromX, moveToX, k), p.y, p.z);
		if (k >= 1) {
			completeLeftRightMovement();
		}
	}

	public void completeLeftRightMovement () {
		if (leftRightDuration == -1) return;
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(moveToX, p.y, p.z);
		leftRightDuration = -1;
		isAutoTurning = false;
	}

	public void completeCamLeftRightMovement () {
		if (camTweener != null) {
			camTweener.Complete();
			camTweener = null;
		}
	}

	public bool isFreezeLeftRight () {
		return freezeLeftRight;
	}

	public void setFreezeLeftRight (bool freeze) {
		freezeLeftRight = freeze;
	}

	public bool IsAutoTurning () {
		return isAutoTurning;
	}

	void AutoTurn (LeftRightStatus target) {
		if (leftRightStatus == target && leftRightDuration == -1) return;
		isAutoTurning = true;
		MoveTo(target);
	}

	public void autoTurnLeft () { AutoTurn(LeftRightStatus.LEFT); }

	public void autoTurnMiddle () { AutoTurn(LeftRightStatus.MIDDLE); }

	public void autoTurnRight () { AutoTurn(LeftRightStatus.RIGHT); }

	void PutOn (LeftRightStatus s) {
		leftRightDuration = -1;
		isAutoTurning = false;
		lastLeftRightStatus = leftRightStatus;
		leftRightStatus = s;
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(LaneX(s), p.y, p.z);
	}

	public void putOnLeft () { PutOn(LeftRightStatus.LEFT); }

	public void putOnRight () { PutOn(LeftRightStatus.RIGHT); }

	public void setToMiddle () { PutOn(LeftRightStatus.MIDDLE); }

	/// <summary>
	/// Bounces back into the lane the player came from (a side obstacle was touched).
	/// </summary>
	public void moveBackLeftRight () {
		MoveTo(lastLeftRightStatus);
	}

	public bool isOnLeftLane () {
		return leftRightStatus == LeftRightStatus.LEFT;
	}

	public bool isOnRightLane () {
		return leftRightStatus == LeftRightStatus.RIGHT;
	}

	// ---------------------------------------------------------------- height

	bool IsOnGround () {
		return velocityY == 0 && gravity == 0 && !slopingUp && !slopingDown;
	}

	void UpdateHeight () {
		if (skipReady) {
			GetComponent<Skip>().UpdateSkip();
		}
		Vector3 p = transform.localPosition;
		float y = p.y;
		if (slopingUp || slopingDown) {
			// Glides toward the slope's height at a speed tied to the run speed.
			float step = Mathf.Abs(slopingVelocityYRatio) * roadFollower.speed * dt;
			if (Mathf.Abs(slopeTargetY - y) <= step) {
				y = slopeTargetY;
				heightAboveWaypoint = slopeTargetY;
				EndSlope();
			} else {
				y += y < slopeTargetY ? step : -step;
			}
		} else if (velocityY != 0 || gravity != 0) {
			float g = gravity;
			if ((upFactorSwitch && velocityY > 0) || (downFactorSwitch && velocityY < 0)) {
				g *= 0.5f;
			}
			velocityY += g * dt;
			y += velocityY * dt;
			bool landed = !skipReady && ((gravity < 0 && velocityY < 0 && y <= heightAboveWaypoint)
				|| (gravity > 0 && velocityY > 0 && y >= heightAboveWaypoint));
			if (landed) {
				y = heightAboveWaypoint;
				velocityY = 0;
				gravity = 0;
				isJumpingByAutoPilot = false;
			}
		}
		transform.localPosition = new Vector3(p.x, y, p.z);
		if (y > seaHeight && !isFlight && !skipReady && roadFollower != null) {
			currentGroundLevel = Mathf.Max(currentGroundLevel, y);
		}
	}

	/// <summary>
	/// Jumps by height, reaching the top after time seconds, then falls back.
	/// </summary>
	public void Superjump (float height, float time) {
		EndSlope();
		velocityY = 2 * height / time;
		gravity = -velocityY / time;
	}

	public bool IsSlopingUp () {
		return slopingUp;
	}

	public void slopeUp (float y, bool shouldFallUponLeftRightTurn) {
		slopingUp = true;
		slopingDown = false;
		slopeTargetY = y;
		fallOnTurn = shouldFallUponLeftRightTurn;
		velocityY = 0;
		gravity = 0;
	}

	public void slopeDown (float y, bool shouldFallUponLeftRightTurn) {
		slopingDown = true;
		slopingUp = false;
		slopeTargetY = y;
		fallOnTurn = shouldFallUponLeftRightTurn;
	}

	void EndSlope () {
		slopingUp = false;
		slopingDown = false;
	}

	public void SetCanSwimDown (bool can) {
		canSwimDown = can;
	}

	/// <summary>
	/// The next road sits higher: swim up onto it.
	/// </summary>
	public void AdjustHeightUp () {
		float h = roadFollower.pathScript != null ? Mathf.Abs(roadFollower.pathScript.height) : 1f;
		Superjump(h + 1, 0.37f);
	}

	/// <summary>
	/// The next road sits lower: sink down onto it.
	/// </summary>
	public void AdjustHeightDown () {
		EndSlope();
		velocityY = 0;
		gravity = -gravityForce;
	}

	public void setHeightAboveWaypoint (float h) {
		heightAboveWaypoint = h;
	}

	public float getHeightAboveWaypoint () {
		return heightAboveWaypoint;
	}

	public bool isBelowSea () {
		return transform.localPosition.y < seaHeight;
	}

	/// <summary>
	/// True when the player is above the road with nothing carrying it up (no jump, slope,
	/// flight or skip): a top keeper then puts it back.
	/// </summary>
	public bool IsIllegalFlying () {
		return transform.localPosition.y > heightAboveWaypoint + 0.5f && velocityY <= 0 && gravity == 0
			&& !slopingUp && !slopingDown && !isFlight && !skipReady;
	}

	public void ClearTopLevelCountForTLS () {
		topLevelCount = 0;
		lastTopKeeperObject = null;
	}

	public void startFixedDt () {
		fixedDtOn = true;
	}

	public void endFixedDt () {
		fixedDtOn = false;
	}

	public bool isFixedDt () {
		return fixedDtOn;
	}

	// ---------------------------------------------------------------- score and coins

	void UpdateScore () {
		if (roadFollower == null || roadFollower.pathScript == null) return;
		inGameTime += dt;
		float distance = roadFollower.speed * dt;
		meters += distance;
		score += distance * currentScoreMultiplier;
		GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_GAME_METERS, distance);
		if (meters >= distanceMark * 500) {
			distanceMark++;
			NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_NEW_DISTANCE_REACHED);
		}
	}

	/// <summary>
	/// A coin was touched: counts it (doubled under double coin) and feeds the coin tasks.
	/// </summary>
	public void UpdateCoin () {
		int gain = coinMultiplier;
		if (isFlight) {
			gain += Mathf.RoundToInt(gain * ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusCoinGetAddPercent());
		} else if (enlargeInvincible) {
			gain += Mathf.RoundToInt(ServiceFactory.SharedFactory.GetSkillService().GetEnlargeCoinExtraIncrease());
		}
		coin += gain;
		coinAudio.Play();
		GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_COLLECT_COIN, gain);
	}

	/// <summary>
	/// Hands the run's coins to the user info, where the results and challenge pages read them.
	/// </summary>
	public void SetGetCoinInGame () {
		ServiceFactory.SharedFactory.GetUserInfoService().SetLastGameGainCion(coin);
	}

	/// <summary>
	/// Start-of-run score boost (score-up tool): one more point of multiplier for the run.
	/// </summary>
	public void StartScoreMultiplierBonus () {
		currentScoreMultiplier += 1f;
		GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_SCORE_ADDITION, 1);
	}

	/// <summary>
	/// Team relay: the next member swims in and the multiplier grows.
	/// </summary>
	public void OnJieLi () {
		currentScoreMultiplier += TEAM_SCORE_MULTIPLIER_DELTA;
		InvincibleStart(2f);
	}

	public void ResetInGameTime () {
		inGameTime = 0;
	}

	public void ResetExtraExp () {
		extraExpInSkills = 0;
	}

	// ---------------------------------------------------------------- power-ups and states

	public bool isInvincible () {
		return invincibleTime >= 0 || deathRushDuration >= 0;
	}

	public void InvincibleStart (float time) {
		invincibleTime = time;
		Blink(true);
	}

	public void EndInviceble () {
		invincibleTime = -1f;
		Blink(false);
	}

	void Blink (bool on) {
		foreach (SwitchLaneParticleTurner t in GetComponentsInChildren<SwitchLaneParticleTurner>()) {
			if (on) t.StartBlink(); else t.EndBlink();
		}
	}

	/// <summary>
	/// Die-rush: a few seconds of fast, invincible swimming with auto-steering.
	/// </summary>
	public void DeathRush () {
		deathRushDuration = 0;
		deathRushTotalTime = ServiceFactory.SharedFactory.GetToolService().GetToolDuration(TOOL_TYPE.DIE_RUSH);
		roadFollower.speed = roadFollower.speedBackup * 2;
		dieRushLoopAudio.Play();
		GetComponent<ToolParticleActiveManager>().CreateRushParticle();
	}

	void UpdateTimers () {
		if (invincibleTime >= 0) {
			invincibleTime -= dt;
			if (invincibleTime < 0) {
				EndInviceble();
			}
		}
		if (deathRushDuration >= 0) {
			deathRushDuration += dt;
			if (deathRushDuration >= deathRushTotalTime) {
				deathRushDuration = -1f;
				roadFollower.speed = roadFollower.speedBackup;
				dieRushLoopAudio.Stop();
				GetComponent<ToolParticleActiveManager>().RecycleRushParticle();
				InvincibleStart(3f);
			}
		}
	}

	public bool GetIsBossMod () {
		return bossMod;
	}

	public void SetIsBossMod (bool on) {
		bossMod = on;
	}

	/// <summary>
	/// Water skipping: hops along the surface (Skip.UpdateSkip) until the hop table runs out.
	/// </summary>
	public void SkipStart () {
		Skip skip = GetComponent<Skip>();
		skip.Reset();
		skipReady = true;
		isControl = false;
		EndSlope();
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, seaHeight, p.z);
		velocityY = 0;
		gravity = -gravityForce * 2;
		GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_STAR_DASHUIPIAO_MODE, 1);
	}

	/// <summary>
	/// Back on the road after a skip or a flight: height and lane are restored.
	/// </summary>
	public void TransmitToRoad () {
		velocityY = 0;
		gravity = 0;
		justReturnedToRoad = true;
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(p.x, heightAboveWaypoint, p.z);
	}

	/// <summary>
	/// A whale throws the player high up out of the sea.
	/// </summary>
	public void WhaleStart () {
		Superjump(12f, 0.8f);
		GetComponent<InGameStats>().UpdateStats(TaskService.TARGET_TYPE_FLY_UP_SEA, 1);
	}

	/// <summary>
	/// Enters the alley: the level switches to the alley's level and its path becomes the next road.
	/// </summary>
	public void TransferToXiang () {
		if (hasSwitchedToXiang || xiangPath == null) return;
		hasSwitchedToXiang = true;
		levelManager.SwitchToLevel(xiangLevelName);
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_PATTERN_WILL_CHANGE);
		roadFollower.pathAhead = xiangPath;
		roadFollower.OnTriggerEnter(xiangPath.transform.parent.FindChild("RoadTrigger").GetComponent<Collider>());
	}

	// ---------------------------------------------------------------- crash and death

	void OnTriggerEnter (Collider other) {
		if (!alive || !other.gameObject.name.StartsWith("Obstacle")) return;
		if (isInvincible() || enlargeInvincible) return;
		if (inShield) {
			GetComponent<Shield>().OnShieldCrashed();
			return;
		}
		Die();
	}

	/// <summary>
	/// Falls off the road (a gap): drops to y, then dies unless invincible.
	/// </summary>
	public void fallDown (float y) {
		velocityY = 0;
		gravity = -gravityForce * 2;
		heightAboveWaypoint = y - 10f;
		Die();
	}

	void Die () {
		if (!alive) return;
		alive = false;
		isControl = false;
		inDieAnimation = true;
		playerCrashAudio.Play();
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_EXPRESSION_DIE);
		StartCoroutine(ShowRebirth());
	}

	IEnumerator ShowRebirth () {
		yield return new WaitForSeconds(1f);
		inDieAnimation = false;
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_REBIRTH_PAGE_SHOW);
	}

	/// <summary>
	/// Revive at the nearest relive point (or where the player is) and swim on.
	/// </summary>
	public void RelivePointRestart () {
		ObstacleManager om = (ObstacleManager)FindObjectOfType(typeof(ObstacleManager));
		GameObject point = om != null ? om.GetNearliestRelivePoint() : null;
		heightAboveWaypoint = -1f;
		if (point != null) {
			point.GetComponent<RelivePointObject>().RelivePlayers();
		} else {
			Vector3 p = transform.localPosition;
			transform.localPosition = new Vector3(p.x, heightAboveWaypoint, p.z);
		}
		velocityY = 0;
		gravity = 0;
		alive = true;
		isStop = false;
		inDieAnimation = false;
		isControl = true;
	}

	/// <summary>
	/// The run is over: the score and coins are handed in, the stats resolved and the results
	/// shown.
	/// </summary>
	public void ActualDie () {
		alive = false;
		isStop = true;
		isControl = false;
		ServiceFactory.SharedFactory.GetUserInfoService().SetLatestScore((int)score);
		SetGetCoinInGame();
		GetComponent<InGameStats>().Resolve();
		NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_KILL_ALL_TOOLS);
		// A badge challenge ends on its own pages, which credit the run's coins: a run that dies
		// short of the target shows the lose page (the win page was shown when the task completed).
		if (ServiceFactory.SharedFactory.GetGameModeService().GetCurrentGameMode() == GameModeService.CHALLANGE_MODE) {
			if (!ServiceFactory.SharedFactory.GetBadgeService().JudgeCompleteBadgeTask())
				NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_CHALLENGE_DEFEAT_PAGE_SHOW);
			return;
		}
		GameObject result = GameObject.Find("ResultControl");
		if (result != null) {
			result.transform.localPosition = Vector3.zero;
			result.GetComponent<ResultControl>().enabled = true;
		}
	}
}
