using UnityEngine;

/// <summary>
/// Prefab half of ItemFrame: the quality frame around an item icon.
/// </summary>
public class XDataItemFrame : MonoBehaviour
{
    public bool QueryPlayerHeroGrade = true;
    public bool ShowDetailInfo = true;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
