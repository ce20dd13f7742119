/*
 * Declares shared game enumerations and the callback delegate types for service results. Each
 * delegate receives either a raw byte array with a length or a single typed result object.
 */
using UnityEngine;

public enum JumpOrSlideObstacles
{
    JUMPOVER = 0,
    SLIDEOVER = 1,
}

public enum LeftRightStatus
{   //left or right
    LEFT = 0,
    RIGHT = 1,
    MIDDLE = 2,
}

public enum PressRotation
{   //left or right
    LEFT = 0,
    RIGHT = 1,
    MIDDLE = 2,
}

public enum RoadLeftRightStatus
{   //left or right
    LEFT1 = 0,
    RIGHT1 = 1,
    NORMAL = 2,
    SPLIT = 3,

    /// <summary>
    /// Numbering resumes at 4 after SPLIT, so the numbered left and right pairs sit above NORMAL
    /// and SPLIT instead of next to LEFT1 and RIGHT1.
    /// </summary>
    LEFT2 = 4,
    RIGHT2 = 5,
    LEFT3 = 6,
    RIGHT3 = 7,
    LEFT4 = 8,
    RIGHT4 = 9,
    LEFT5 = 10,
    RIGHT5 = 11,

    TBD = 12,
}

public enum StarStatus
{
    NORMAL = 0,   
    SELECTED = 1,
    TEAM = 2,
}

public enum TOOL_TYPE
{
    /// <summary>
    /// These members have no explicit values, so they take 0 upward in declaration order, and
    /// reordering them changes any cast or stored number.
    /// </summary>
    SHIELD,
    DIE_RUSH,
    MAGNET,
    ENLARGE,
    DOULE_COIN,
    MYSTERIOUS_BOX,
    SCORE_MULTIPLIER_UP,
    LIFE_RELAY,
}

public enum SkillType
{
    PERMANNTE_SKILL = 0,
    TASK_SKILL,
    TIME_SKILL,
}


public enum ServiceCallEnum {
    /// <summary>
    /// DUMMY takes the value 0, so a default ServiceCallEnum equals DUMMY.
    /// </summary>
    DUMMY,
    GET_ALL_EVENT_INFO,
    GET_ANNOUNCEMENT,
    GET_EVENT_TOPN,
    GET_FRIEND_RANK,
    GET_INFINITE_MODE_TOP_50,
    GET_RANK,
    GET_SERVER_TIME,
    JOIN_EVENT,
    UPDATE_SCORE,
    GET_ACTIVE_EVENT_INFO_LIST,
    GET_USER_RANK,
}


public delegate void OnResultDelegate(byte[] result, int length);
public delegate void OnGetRankResult(NearByRank nearByRank);
public delegate void OnGetAllEventInfo(EventInfo getAllEventInfoResult);

public delegate void OnGetServerTime(GetServerTimeResult getServerTimeResult);
public delegate void OnUpdateScore(UpdateScoreResult updateScoreResult);
public delegate void OnGetEventTopN(GetEventTopNResult getEventTopNResult);
public delegate void OnJoinEvent(JoinEventResult joinEventResult);
public delegate void OnGetActiveEventInfoList(GetActiveEventInfoListResult getActiveEventInfoListResult);
public delegate void OnGetUserRank(GetUserRankResult getUserRankResult);
