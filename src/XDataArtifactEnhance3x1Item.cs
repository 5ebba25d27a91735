using UnityEngine;

/// <summary>
/// Prefab half of ArtifactEnhance3x1Item: the artifact item in one cell of the three-column enhance list.
/// </summary>
public class XDataArtifactEnhance3x1Item : MonoBehaviour
{
    public XDataArtifactListItem Item;
    public int ColumnNum;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
