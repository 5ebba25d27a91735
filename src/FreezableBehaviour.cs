using UnityEngine;

/// <summary>
/// Base of the battle scripts that stop while the battle screen is frozen: EffectComp.FreezingInvoke
/// sets the flag on every one under a warrior, and the scripts check IsFreezing in their Update.
/// </summary>
public class FreezableBehaviour : MonoBehaviour
{
    private bool isFreezing = false;

    public bool IsFreezing
    {
        get { return isFreezing; }
    }

    public virtual void Freezing(bool enable)
    {
        isFreezing = enable;
    }
}
