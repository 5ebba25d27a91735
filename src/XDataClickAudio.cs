using UnityEngine;

/// <summary>
/// Prefab-side half of ClickAudio: the clip played on click.
/// </summary>
public class XDataClickAudio : MonoBehaviour
{
    public AudioClip audioClip;

    void Awake()
    {
        // Binds under the runtime type name.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
}
