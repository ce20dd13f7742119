/*
 * Pattern selector that gives no pattern name and no pattern object. It listens for the
 * pattern-change notification, and OnPatternChange zeroes its index.
 */
using UnityEngine;

public class SideviewSelector : PatternSelector
{

    private int idx = 0;

    protected override string GetNormalPattern()
    {
        return null;
    }

    void Awake()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.INGAME_ON_PATTERN_CHANGE);

    }

    public override GameObject getNextPatternObject()
    {
        return null;

    }

    public void OnPatternChange()
    {
        idx = 0;
    }
    
}
