using System;
using UnityEngine;

/// <summary>
/// Runs a procedure every frame for the object it sits on, so code can hang per-frame work on a
/// UI object without a class of its own (HeroInformationFrameWapper: a held button, a label that
/// removes itself).
/// </summary>
public class CustomUpdater : MonoBehaviour
{
    public Action<GameObject> UpdateProc;

    void Update()
    {
        if (UpdateProc != null)
        {
            UpdateProc(gameObject);
        }
    }
}
