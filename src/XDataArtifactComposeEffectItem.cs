using UnityEngine;

/// <summary>
/// Prefab half of ArtifactComposeEffectItem: one effect line of an artifact composition.
/// </summary>
public class XDataArtifactComposeEffectItem : MonoBehaviour
{
    public UISprite AvatarSprite;
    public UISprite FrameSprite;
    public UILabel NameLabel;
    public UILabel EffectLabel;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
