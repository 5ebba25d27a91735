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

        // The loop may stop before a frame lands on Duration, so the final position is set
        // after it. A Duration of 0 moves straight to ToPosition.
        while (elapsedTime <= Duration)
        {
            float percent = Duration > 0 ? (elapsedTime) / Duration : 1;
            transform.position = Vector3.Lerp(FromPosition, ToPosition, percent);

            yield return null;
            // Measured from after the delay using scaled time, so pausing time scale stalls the
            // move.
            elapsedTime = Time.time - startTime;
        }
        transform.position = ToPosition;
        if (FinishCallback != null)
        {
            FinishCallback();
        }
    }
}
