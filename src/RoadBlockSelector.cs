/*
 * Picks the next pattern container by finding the scene object named after the current level plus
 * suffix.
 */
using UnityEngine;

public class RoadBlockSelector : PatternSelector {

	public string suffix = string.Empty;
	
	protected override string GetNormalPattern() {
		return null;
	}
	
	public override GameObject getNextPatternObject() {
		Debug.Log("roadb select " + Player.sharedPlayer().levelManager.GetCurrentLevel() + suffix);
		// GameObject.Find returns null when no active object has that combined name.
		return GameObject.Find(Player.sharedPlayer().levelManager.GetCurrentLevel() + suffix);
	}

}
