/*
 * Tosses the object straight up along local y at a random start speed of 5 to 7 under a constant
 * gravity of -20, then snaps it to y 0 and removes this component once it falls back.
 */
using System;
using UnityEngine;
/// <summary>
/// Throw to air.英魂特效
/// </summary>
public class ThrowToAir : FreezableBehaviour
{
    const float g = -20.0f;

    float speed;
    float y;

    void Start() {
        speed = 20 * UnityEngine.Random.Range(0.25f, 0.35f);
        y = transform.localPosition.y;
    }

    void Update()
    {
        //逻辑保护冻结
        if (IsFreezing)
            return;

        float w = Time.deltaTime;
        // Exact constant-acceleration step: a start speed of 6 peaks at 0.9 after 0.3 s.
        y += speed * w + g / 2 * w * w;
        speed += g * w;

        if(y <= 0 && speed < 0) {
            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            Destroy(this);
        } else {
            transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
        }
    }
}
