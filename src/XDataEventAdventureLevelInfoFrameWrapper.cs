/*
 * Holds an event adventure level info panel: title, challenge count, stamina, no-drop and
 * description labels, a panel tweener, and arrays for difficulty labels, suggestion labels,
 * difficulty groups, reward frames and icons, backgrounds and indicators. Awake binds the
 * GameObject to CodeUpdateManager by class name.
 */
using UnityEngine;

public class XDataEventAdventureLevelInfoFrameWrapper : MonoBehaviour 
{
    public UILabel TitleLabel;
    public UILabel ChallengeCountLabel;
    public UILabel StaminaLabel;
    public UILabel NoDropLabel;

    public UILabel DescriptionLabel;
    public UITweener PanelTweener;

    /// <summary>
    /// Each of these serialized arrays gets its length from the saved component data, and nothing
    /// here checks that the lengths agree.
    /// </summary>
    public UILabel[] DifficultLabels;
    public UILabel[] SuggestionLabels;
    public GameObject[] DifficultGroupObjs;
    public GameObject[] RewardFrames;
    public GameObject[] ArtifactIndicators;
    public XDataItemIcon[] RewardIcons;
    public XDataItemBackground[] RewardBackgroundIcons;
    public GameObject[] BackgroundFrames;
    public GameObject[] FragmentIndicators;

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
