using UnityEngine;

/// <summary>
/// Prefab half of ArtifactIconNameItem: an artifact's icon, background, frame and name.
/// </summary>
public class XDataArtifactIconNameItem : MonoBehaviour
{
    public XDataItemIcon ArtifactIcon;
    public XDataItemBackground ArtifactBg;
    public XDataItemFrame ArtifactFrame;
    public UILabel ArtifactName;
    public GameObject ArtifactIndicatorObj;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
