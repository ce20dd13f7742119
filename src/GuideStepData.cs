/*
 * Holds the settings for one guide step: positions, delay, description text, coach dialogue lines,
 * hide areas and fly-mode click options.
 */
using UnityEngine;

public class GuideStepData
{
    public Vector3 stepPosition;

    public float stepDelay;

    public string stepDisc;

    public Vector3 stepDiscPositon;

    public bool IsCoachMod;

    public bool[] IsCoachTalking;

    public string[] Conversation;

    public bool[] IsHideMode;

    public Vector2[] hideData;

    public bool isFlyMod = false;

    public bool hasArrow = false;

    public int flyModClickType;

    public Vector3 flyModClickTypePosition;
}
