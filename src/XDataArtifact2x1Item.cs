using UnityEngine;

/// <summary>
/// Prefab half of Artifact2x1Item: the artifact item in one cell of a two-column artifact list.
/// </summary>
public class XDataArtifact2x1Item : MonoBehaviour
{
    public XDataArtifactListItem artifactListItem;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
