using UnityEngine;

/// <summary>
/// Prefab-side half of DotDotDotLabel: the glyph width scale.
/// </summary>
public class XDataDotDotDotLabel : MonoBehaviour
{
    public float WidthAdjustRate = 1f;

    void Awake()
    {
        // Binds under the runtime type name.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
}
