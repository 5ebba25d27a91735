using System;
using UnityEngine;
using System.Collections;

public class PositionMovement : MonoBehaviour
{
    public Vector3 FromPosition = new Vector3();
    public Vector3 ToPosition = new Vector3();
    public float Duration = 1;
    public float Delay = 0;
    public Action StartCallback;
    public Action FinishCallback;

    void Start()
    {
        StartCoroutine(MovementCoroutine());
    }

    private IEnumerator MovementCoroutine()
    {
        yield return new WaitForSeconds(Delay);
        if (StartCallback != null)
        {
            StartCallback();
        }
        float startTime = Time.time;
        float elapsedTime = 0;

        // Runs one final frame at or past Duration, so percent can slightly exceed 1 and Lerp
        // clamps it to ToPosition. A Duration of 0 divides zero by zero on the first frame.
        while (elapsedTime <= Duration)
        {
            float percent = (elapsedTime) / Duration;
            transform.position = Vector3.Lerp(FromPosition, ToPosition, percent);

            yield return null;
            // Measured from after the delay using scaled time, so pausing time scale stalls the
            // move.
            elapsedTime = Time.time - startTime;
        }
        if (FinishCallback != null)
        {
            FinishCallback();
        }
    }
}
