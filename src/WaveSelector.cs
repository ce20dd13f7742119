/*
 * Pattern selector that always gives the fixed WaveContainer pattern name.
 */
using UnityEngine;

public class WaveSelector : PatternSelector {
    protected override string GetNormalPattern()
    {
        return "WaveContainer";
    }
}
