/*
 * Makes an object orbit its parent around the world up axis while its distance shrinks from
 * FarDistance to NearDistance, with the turning and closing speeds easing from their minimums
 * toward their maximums over time.
 */
using UnityEngine;

//英魂附加效果
public class SurroundBehavior : MonoBehaviour
{
    public float FarDistance = 2f;   			//飞行物最远距离
    public float NearDistance = 1f;				//飞行物最近距离
    public float MinRotateSpeed = 0.5f;	        //最小转动速度
    public float MaxRotateSpeed = 1f;			//最大转动速度
    public float RotateAcceleration = 0.1f;		//转动加速度
    public float MinForwardSpeed = 0.5f;        //最小前进速度
    public float MaxForwardSpeed = 1f;			//最大前进速度
    public float ForwardAcceleration = 0.1f;		//前进加速度

    float startTime;
    float rotateSpeed;
    float forwardSpeed;

    void Start()
    {
        startTime = Time.time;
        rotateSpeed = MinRotateSpeed;
        forwardSpeed = MinForwardSpeed;
    }

    void Update()
    {
        float timeFromStart = Time.time - startTime;

        // RotateAround takes degrees, so rotateSpeed is in degrees per second, and a parent must
        // exist.
        this.transform.RotateAround(this.transform.parent.position, Vector3.up, rotateSpeed * Time.deltaTime);

        // Lerp clamps its factor to 0..1: with forwardSpeed at 0.5, one second in gives a distance
        // of 1.5, and later the orbit settles at NearDistance.
        this.transform.position = this.transform.parent.position + ((this.transform.position - transform.parent.position).normalized * Mathf.Lerp(FarDistance, NearDistance, timeFromStart * forwardSpeed));

        rotateSpeed = Mathf.Lerp(MinRotateSpeed, MaxRotateSpeed, timeFromStart * RotateAcceleration);
        forwardSpeed = Mathf.Lerp(MinForwardSpeed, MaxForwardSpeed, timeFromStart * ForwardAcceleration);
    }
}
