/*
 * Each frame, places the cue behind rotate's position, against its direction, at gap plus value
 * times pullLength. Animate tweens value from the given start to 0 over strikeTime and then calls
 * callback.
 */
using System;
using UnityEngine;

public class PECue : MonoBehaviour
{
    public PERotate rotate;
    public float gap;
    public float pullLength;
    public float strikeTime;
    [HideInInspector]
    public float value;

    void Update()
    {
        transform.position = rotate.transform.position - (Vector3)(rotate.GetDirection() * (gap + value * pullLength));
    }

    public void Animate(float value, Action callback)
    {
        LeanTween.value(gameObject, value, 0, strikeTime)
            .setOnUpdate((float v) => { this.value = v; })
            .setOnComplete(callback);
    }
}
