using UnityEngine;

/// <summary>
/// Prefab-side half of ChestRewardItem: the reward tile's labels, icon parts and indicators.
/// </summary>
public class XDataChestRewardItem : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel CountLabel;
    public XDataItemIcon ItemIcon;
    public XDataItemFrame RewardFrame;
    public XDataItemBackground RewardBackground;
    public UISprite IconDecoration;
    public GameObject SoulIndicatorObj;
    public GameObject EquipIndicatorObj;
    public GameObject ArtIndicatorObj;
    /// <summary>
    /// Optional glyph frame and icon; ChestRewardItem reads them from here.
    /// </summary>
    public UISprite GlyphFrame;
    public UISprite GlyphIcon;
    public GameObject FragmentIndicatorObj;

    void Awake()
    {
        // Binds under the runtime type name.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
    }
}
