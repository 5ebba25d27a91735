using UnityEngine;

/// <summary>
/// Prefab half of AtlasFrame: the atlases that frames look their sprites up in.
/// </summary>
public class XDataAtlasFrame : MonoBehaviour
{
    public UIAtlas AtlasUICommon;
    public UIAtlas AtlasHead;
    public UIAtlas AtlasItem;
    public UIAtlas AtlasArtifact;
    public UIAtlas AtlasSkill;
    public UIAtlas AtlasGlyph;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
