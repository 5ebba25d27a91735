using UnityEngine;

/// <summary>
/// Prefab half of ItemIcon: the atlases an item icon picks its sprite from.
/// </summary>
public class XDataItemIcon : MonoBehaviour
{
    public UIAtlas ArtifactAtlas;
    public UIAtlas EquipAtlas;
    public UIAtlas GlyphAtlas;
    public UIAtlas CommonAtlas;
    public UIAtlas HeadAtlas;
    public UIAtlas CityAtlas;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
