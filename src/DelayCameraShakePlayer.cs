using System.Collections;
using UnityEngine;
using LittleEmpire2;

/// <summary>
/// Shakes the scene camera once the attack time and the shake delay have passed, then removes
/// itself; removing it before then cancels the shake.
/// </summary>
public class DelayCameraShakePlayer : MonoBehaviour
{
    private float delay;
    private float duration;
    private Vector3 power;
    private bool running = false;

    public void Execute(float attackTime, float duration, float shakeDelay, Vector3 power)
    {
        this.delay = attackTime + shakeDelay;
        this.duration = duration;
        this.power = power;
        this.running = true;
    }

    void Update()
    {
        if (!running)
        {
            return;
        }
        delay -= Time.deltaTime;
        if (delay <= 0)
        {
            running = false;
            var cam = App.Game.LogicSceneMgr.Camera;
            if (null != cam && null != cam.UnityCamera)
            {
                Hashtable args = new Hashtable();
                args["time"] = duration;
                args["amount"] = power;
                iTween.ShakePosition(cam.UnityCamera.gameObject, args);
            }
            Destroy(this);
        }
    }
}
