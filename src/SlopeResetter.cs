/*
 * Adds the slope entry flag to LocalYRecorder; Reset clears it and stores localTransform's local
 * y.
 */
using UnityEngine;

public class SlopeResetter : LocalYRecorder
{
    public bool hasEntered = false;

    public override void Reset(Transform bornTransform, Transform localTransform)
    {
        hasEntered = false;
        localY = localTransform.localPosition.y;
    }
}
