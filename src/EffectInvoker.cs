using UnityEngine;

/// <summary>
/// Starts the particle systems of an effect attached to a model, which were cleared and stopped
/// when it was attached: from its first frame on, and again each time its object becomes active.
/// </summary>
public class EffectInvoker : MonoBehaviour
{
    private bool started = false;

    void Start()
    {
        started = true;
        Play();
    }

    void OnEnable()
    {
        if (started)
        {
            Play();
        }
    }

    private void Play()
    {
        foreach (ParticleSystem ps in GetComponentsInChildren<ParticleSystem>(true))
        {
            ps.Clear();
            ps.Play();
        }
    }
}
