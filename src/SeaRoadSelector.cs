/*
 * Road selector that always returns one road named road-seaaaa at position 0, 0, so the road never
 * splits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SeaRoadSelector : RoadSelector {

    public override IList<RoadSelectResult> GetNextRoads()
    {
        Debug.Log("get next roads ");
        RoadSelectResult road = new RoadSelectResult("road-seaaaa", 0, 0);
        IList<RoadSelectResult> roads = new List<RoadSelectResult>();
        roads.Add(road);

        return roads;
    }
}
