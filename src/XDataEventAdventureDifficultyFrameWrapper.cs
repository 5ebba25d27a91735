using UnityEngine;

/// <summary>
/// Holds a level button template, a grid, challenge count, stamina and title labels, and an int
/// level limit. Awake binds the GameObject by class name.
/// </summary>
public class XDataEventAdventureDifficultyFrameWrapper : MonoBehaviour 
{
    public XDataEventAdventureLevelBtn LevelBtn;
    public UIGrid Grid;
    public UILabel ChallengeCountLabel;
    public UILabel StaminaCostLabel;
    public UILabel TitleLabel;

    /// <summary>
    /// As a public int, this is serialized and defaults to 0 unless a value is saved with the
    /// component.
    /// </summary>
    public int MaxLevelCount;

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
