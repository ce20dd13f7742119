// Stand-in for TalkingData's TDGAMission: mission analytics, each call logged as one line.
using UnityEngine;

public static class TDGAMission
{
	public static void OnBegin(string missionId)
	{
		Debug.Log("TalkingData TDGAMission.OnBegin(" + missionId + ")");
	}

	public static void OnCompleted(string missionId)
	{
		Debug.Log("TalkingData TDGAMission.OnCompleted(" + missionId + ")");
	}
}
