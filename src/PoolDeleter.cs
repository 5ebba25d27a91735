using UnityEngine;
using LittleEmpire2;

/// <summary>
/// Gives a spawned effect back to its pool after a delay: when the time is up the object goes to
/// EffectMgr.RemoveEffect, which despawns it into the pool it came from (the despawn also removes
/// this component with the object's other scripts).
/// </summary>
public class PoolDeleter : MonoBehaviour
{
    public float DelayTime;

    /// <summary>
    /// A second call on the same object restarts the delay with the new time.
    /// </summary>
    public static void Active(GameObject go, float seconds)
    {
        if (null == go)
        {
            return;
        }
        PoolDeleter deleter = go.GetComponent<PoolDeleter>();
        if (null == deleter)
        {
            deleter = go.AddComponent<PoolDeleter>();
        }
        deleter.DelayTime = seconds;
        deleter.enabled = true;
    }

    void Update()
    {
        DelayTime -= Time.deltaTime;
        if (DelayTime <= 0)
        {
            this.enabled = false;
            App.Game.EffectMgr.RemoveEffect(this.gameObject);
        }
    }
}
