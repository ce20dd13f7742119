/*
 * Logs a countdown from 20 to 1, one value per second, by having each coroutine round start the
 * next.
 */
using UnityEngine;
using System.Collections;

public class TimeCountDown : MonoBehaviour {

    private int secondsLeft;

	// Use this for initialization
	void Start () {
        secondsLeft = 20;
        StartCoroutine(CutDown());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator CutDown()
    {
        Debug.Log(secondsLeft);
        secondsLeft--;
        yield return new WaitForSeconds(1);
        // After logging 1 the counter is 0, so no further round starts and the chain ends.
        if (secondsLeft < 1)
        {
            StopCoroutine(CutDown());
        }
        else
            StartCoroutine(CutDown());

    }
}
