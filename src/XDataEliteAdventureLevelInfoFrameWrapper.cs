/*
 * Holds references for an elite adventure level panel: count, stamina, gold, experience and
 * description labels, a panel tweener, and arrays of reward icons, backgrounds, frames and
 * indicator objects. Awake binds the panel's GameObject to CodeUpdateManager under its class name.
 */
using UnityEngine;

public class XDataEliteAdventureLevelInfoFrameWrapper : MonoBehaviour 
{
    /// <summary>
    /// Being const, the value 0 is compiled into any code that reads it rather than looked up at
    /// run time.
    /// </summary>
    public const int PlayCountMockupID = 0;

    public UILabel TitleLabel;
    public UILabel CountLabel;
    public UILabel StaminaLabel;
    public UILabel GoldLabel;

    public UILabel ExpLabel;
    public UILabel DescriptionLabel;
    public UITweener PanelTweener;

    /// <summary>
    /// Unity serializes public arrays, so their lengths and elements come from the saved component
    /// data; an unassigned array can be empty.
    /// </summary>
    public GameObject[] ArtifactIndicators;
    public XDataItemIcon[] RewardIcons;
    public XDataItemBackground[] RewardBackgroundIcons;
    public GameObject[] RewardFrames;
    public GameObject[] SoulIndicatorObjs;
    public GameObject[] FragmentIndicatorObjs;

	// Use this for initialization
    void Awake()
    {
        string frameName = GetType().Name;
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(frameName, gameObject);
    }

	void Start () 
    {
	}
}
