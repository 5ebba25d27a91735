using UnityEngine;

/// <summary>
/// Prefab-side half of CrusadeBoatController; NormalCamAI looks the boat up by it.
/// </summary>
public class XDataCrusadeBoatController : MonoBehaviour
{
    void Awake()
    {
        // Binds under the runtime type name.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
}
