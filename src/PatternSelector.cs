using UnityEngine;

/// <summary>
/// Abstract class which is used to select the next Pattern.
/// </summary>
public abstract class PatternSelector : MonoBehaviour {
	protected abstract string GetNormalPattern();

	public virtual GameObject getNextPatternObject() {
		string pattern = GetNormalPattern ();
		// Looks the pattern up by name in the scene; returns null when no active object has that
		// name.
		return GameObject.Find (pattern);
	}
}
