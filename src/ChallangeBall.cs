/*
 * Holds a single public float, percentage, with no behaviour.
 */
using UnityEngine;

public class ChallangeBall {

    public float percentage;
}
