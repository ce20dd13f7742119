/*
 * Pattern selector that always gives the fixed sea_fudao pattern name.
 */
using UnityEngine;

public class SeaFudaoSelector : PatternSelector {
    protected override string GetNormalPattern()
    {
        return "sea_fudao";
    }
}
