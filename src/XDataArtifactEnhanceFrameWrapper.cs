/*
 * Holds the widgets of an enhance screen: effect labels and icons as arrays, info and cost labels,
 * two rich icon views, an enhance button, two atlases and a particle system, all from the
 * inspector. Awake binds with CodeUpdateManager; the two public handlers have empty bodies.
 */
using UnityEngine;

public class XDataArtifactEnhanceFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Array lengths are set in the inspector and may be zero; nothing here ties EffectLabels and
    /// IconSprites to the same length.
    /// </summary>
    public UILabel[] EffectLabels;
    public UISprite[] IconSprites;
    public UILabel TitleLabel;
    public UILabel WearerLabel;
    public UILabel PassiveSkillLabel;
    public UILabel InfoLabel;
    public UILabel MaterialLabel; 
    public UILabel CostGoldLabel;
    public UILabel LevelLabel;

    public XDataRichIconView IconView;
    public XDataRichIconView CostIcon;

    public UIButton EnhanceButton;

    public GameObject AnimationLabelObj;

    public UIAtlas ArtifactAtlas;
    public UIAtlas EquipAtlas;

    /// <summary>
    /// The particle system only plays when other code calls it.
    /// </summary>
    public ParticleSystem enhanceParticle;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () 
    {
	}

    /// <summary>
    /// Empty: triggering it changes nothing from this class.
    /// </summary>
    public void OnEnhance()
    {
    }

    public void OnCostArtifactClick()
    {
    }
}
