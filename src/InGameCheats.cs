using UnityEngine;

public class InGameCheats : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Tap handler for a 0 in the GeneralControler sequence.
	/// </summary>
	void cheat_0() {
		GeneralControler.CheatsAdd_0();
	}

	/// <summary>
	/// Tap handler for a 1 in the GeneralControler sequence.
	/// </summary>
	void cheat_1() {
		GeneralControler.CheatsAdd_1();
	}
}
