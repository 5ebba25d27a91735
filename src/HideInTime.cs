using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hides a warrior's model for a while (a full-screen skill hides its caster until the attack
/// lands): the renderers that are on now are turned off, and turned on again when the time is up
/// or the effect is stopped. The component then removes itself.
/// </summary>
public class HideInTime : MonoBehaviour
{
    private float hideTime = 0;
    private List<Renderer> hidden = new List<Renderer>();

    public void SetHideTime(float time)
    {
        hideTime = time;
        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            if (r.enabled)
            {
                r.enabled = false;
                hidden.Add(r);
            }
        }
    }

    void Update()
    {
        hideTime -= Time.deltaTime;
        if (hideTime <= 0)
        {
            StopDelayEffect();
        }
    }

    public void StopDelayEffect()
    {
        Show();
        this.enabled = false;
        Destroy(this);
    }

    void OnDestroy()
    {
        Show();
    }

    private void Show()
    {
        foreach (Renderer r in hidden)
        {
            if (null != r)
            {
                r.enabled = true;
            }
        }
        hidden.Clear();
    }
}
