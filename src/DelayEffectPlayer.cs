using UnityEngine;
using LittleEmpire2;

/// <summary>
/// Spawns one battle effect at a position after a delay, then removes itself. Stopping it first
/// drops the effect.
/// </summary>
public class DelayEffectPlayer : MonoBehaviour
{
    // How long a delayed effect lives before it goes back to its pool, as the skill end effects.
    private const float EffectLife = 5f;

    private Vector3 position;
    private float delay;
    private string effectName;
    private bool running = false;

    public void Execute(Vector3 position, float delay, string effectName)
    {
        this.position = position;
        this.delay = delay;
        this.effectName = effectName;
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
            App.Game.LogicSceneMgr.SpawnBattlePrefab(effectName, position, EffectLife);
            Destroy(this);
        }
    }

    public void StopDelayEffect()
    {
        running = false;
        Destroy(this);
    }
}
