/*
 * Moves a soldier in a straight line between two points at a fixed speed, facing the way it walks.
 * Walk stores the endpoints, fires the "walk" animator trigger and starts the coroutine. The
 * coroutine destroys the soldier's GameObject on arrival, or at once if both points are equal.
 */
using UnityEngine;
using System.Collections;

public class CrusadeSoldier : MonoBehaviour 
{
    private const string WalkAnimationName = "walk";

    private float WalkSpeed = 4.5f;

    private Vector3 fromPosition;
    private Vector3 toPosition;


    public void Walk(Vector3 fromPosition, Vector3 toPosition)
    {
        this.fromPosition = fromPosition;
        this.toPosition = toPosition;
        GetComponent<Animator>().SetTrigger(WalkAnimationName);
        StartCoroutine(WalkCoroutine());
    }

    IEnumerator WalkCoroutine()
    {
        if (toPosition != fromPosition)
        {
            var fromToVector = toPosition - fromPosition;
            var distance = fromToVector.magnitude;
            // Duration comes from distance over speed, so 9 units at 4.5 units per second takes 2
            // seconds.
            var duration = distance / WalkSpeed;
            var startTime = Time.time;

            // Adding the direction to the current position makes the soldier face along from→to,
            // wherever it stands now.
            transform.LookAt(toPosition - fromPosition + transform.position);

            var t = 0f;
            while (t < 1f)
            {
                transform.position = Vector3.Lerp(fromPosition, toPosition, t);
                yield return null;
                t = (Time.time - startTime) / duration;
            }
        }
        Destroy(gameObject);
    }
}
