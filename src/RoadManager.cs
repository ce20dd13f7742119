/*
 * Asks the sibling RoadSelector for candidate roads and connects each one to the current road. The
 * first road goes to the PatternManager and the second to the roadblock's ObstacleManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadManager : MonoBehaviour {

	private RoadSelector roadSelector;

    public Path splitLeft;

	// Use this for initialization
	void Awake () 
	{
		roadSelector = GetComponent<RoadSelector>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    public void GenerateNextRoads(Path currentRoad) 
    {
        IList<RoadSelectResult> roads = roadSelector.GetNextRoads();

        
        for (int idx = 0; idx < roads.Count; idx++) {
    	    Path nextRoad = RoadConnector.ConnectRoad(currentRoad, roads[idx]);

            // When the road splits, the first road is kept as splitLeft.
            if (idx == 0 && roads.Count > 1) {
    		    splitLeft = nextRoad;
                }

	    	Player player = Player.sharedPlayer();
		    // This is set on every pass, so pathAhead ends up as the last connected road.
		    player.roadFollower.pathAhead = nextRoad;
    	
            PatternManager patternManager = GetComponent<PatternManager>();
            if (idx == 0) {
    		    patternManager.OnNextRoadReady(nextRoad);
                }
            else if (idx == 1) {
                // Needs an object named roadblockSelector with at least one child, or this line
                // throws.
                GameObject roadBlock = GameObject.Find("roadblockSelector").transform.GetChild(0).gameObject;
                roadBlock.SetActive(true);
                ObstacleManager om = roadBlock.GetComponent<ObstacleManager>();
                om.OnResetObstacleManager();
                om.OnSwitchToNextRoadWithPath(nextRoad);
                }
            }
        }
}
