// The run level's set pieces: the pieces that the levels of g_easy (lv_002, lv_003) and g_normal
// (lv_004, lv_005) carry after their pick-ups, the pieces of the set levels (lv_set_001..003, each
// with its own group in row 1 of the classic map, so every classic run meets them after g_easy and
// g_normal), and the scene object that shows and hides the far fish. g_easy: a slope up and down, the
// glides up and down, a stretch where left and right are frozen, one without control, one with a
// fixed time step, a rise of the camera ground, a camera turn, and a low wall along the left lane.
// g_normal: the far fish hidden and shown again, and the pass markers. lv_set_001 (after its
// accelerator, while the player is invincible): an auto turn into the left lane, held there, a raised
// ground the invincible player is lifted onto, the speed set back, an auto turn back to the middle. lv_set_002: the hazards (a shark, a falling rock,
// a falling and a shaking road, toppling stones) beside the middle lane. lv_set_003: a fish that swims
// along once passed, a stretch where the player can't swim down, the camera's higher view and back,
// a low wall along the left lane, a wide obstacle across the road, and a gap in the left lane.
using UnityEngine;
using static RunPatterns;

public static class RunSetPieces
{
	static readonly object[][] easy =
	{
		P("Slope", 0, -1, 150), P("SlopeDown", 0, -2, 190), P("PlayerUpStart", 0, -1, 210), P("PlayerUpEnd", 0, -1, 230),
		P("PlayerDownStart", 0, -1, 240), P("PlayerDownEnd", 0, -1, 260), P("LeftRightFreezer", 0, -1, 270),
		P("LeftRightDefreezer", 0, -1, 290), P("DisablePlayerControl", 0, -1, 300), P("EnablePlayerControl", 0, -1, 320),
		P("FixDtStart", 0, -1, 330), P("FixDtEnd", 0, -1, 350), P("CameraGroundChangeUp", 0, -1, 360),
		P("TurnCameraStart", 0, -1, 370), P("TurnCameraEnd", 0, -1, 390), P("LittleObstacleSide", Player.WIDTH_LEFT, -1, 410),
	};

	static readonly object[][] normal =
	{
		P("FishFarHide", 0, -1, 100), P("FishFarShow", 0, -1, 130), P("InGameActionTrigger", 0, -1, 150),
		P("OnComingFish", 0, -1, 160), P("ManagerResumer", 0, -1, 170),
	};

	public static readonly object[][] Turns =
	{
		P("Accelerator", 0, -1, 50), P("AutoTurnerLeft", 0, -1, 62), P("AutoJumpGround", Player.WIDTH_LEFT, 2, 75), P("SpeedResetter", 0, -1, 90),
		P("AutoTurnerMiddle", 0, -1, 120),
	};

	public static readonly object[][] Hazards =
	{
		P("SideSharkBite", 0, -1, 100), P("RockFall", 0, -1, 140), P("RoadFallDown", 0, -1, 180), P("RoadShakeDown", 0, -1, 220),
		P("DominoRoad", 0, -1, 250),
	};

	public static readonly object[][] Side =
	{
		P("Fish", 0, -1, 10), P("SwimDownForbidder", 0, -1, 40), P("CameraSwitchOn", 0, -1, 65), P("CameraSwitchOff", 0, -1, 90), P("LittleObstacleSide", Player.WIDTH_LEFT, -1, 100), P("WideObstacle", 0, -1, 130),
		P("FallDemise", Player.WIDTH_LEFT, -1, 170),
	};

	// A g_easy level's pieces: its own, then the set pieces.
	public static object[][] Easy(params object[][] own)
	{
		return Join(own, easy);
	}

	public static object[][] Normal(params object[][] own)
	{
		return Join(own, normal);
	}

	static object[][] Join(object[][] a, object[][] b)
	{
		object[][] all = new object[a.Length + b.Length][];
		a.CopyTo(all, 0);
		b.CopyTo(all, a.Length);
		return all;
	}

	// Momo's far fish (its child 0) shown and hidden by the FishFarShow/FishFarHide triggers.
	public static void Build()
	{
		GameObject.Find("Momo").transform.Find("fish-far").gameObject.AddComponent<FishFarChanger>();
	}
}
