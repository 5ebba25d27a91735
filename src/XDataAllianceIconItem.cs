using UnityEngine;

/// <summary>
/// Prefab half of AllianceIconItem: one alliance icon and the atlases its sprite may come from.
/// </summary>
public class XDataAllianceIconItem : MonoBehaviour
{
    public UIAtlas HeadAtlas;
    public UIAtlas RalrorexAtlas;
    public UIAtlas ArtifactAtlas;
    public UIAtlas IconAtlas;
    public UIAtlas SkillAtlas;
    public UISprite Icon;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
}
