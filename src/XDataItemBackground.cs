using UnityEngine;

/// <summary>
/// Prefab half of ItemBackground: the quality background behind an item icon.
/// </summary>
public class XDataItemBackground : MonoBehaviour
{
    public bool QueryPlayerHeroGrade = true;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
