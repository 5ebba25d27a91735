/*
 * Holds references for an adventure level info panel, mostly arrays of indicators, frames, icons,
 * toggles and star sprites alongside single labels and buttons. Awake registers the GameObject
 * with the CodeUpdateManager singleton, and Start is empty.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAdventureLevelInfoFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UnityEngine.GameObject[] ArtifactIndicatorObj;
    public UnityEngine.GameObject[] BackgroundFrames;
    public UILabel ChallengeCountLabel;
    public UILabel ChapterTitleLabel;
    public UILabel DescriptionLabel;
    public UIToggle[] DifficultyToggles;
    public UILabel DropProbabilityLabel;
    public UILabel EXLabel;
    public UnityEngine.GameObject[] EquipFragmentIndicatorObj;
    public UIButton FightButton;
    public UILabel Goldlabel;
    public UILabel LevelLabel;
    public UILabel NoDropLabel;
    /// <summary>
    /// RewardBackgroundIcons, RewardFrames and RewardIcons are separate arrays, each sized in the
    /// Inspector. Nothing here keeps their lengths equal, so code that walks them with one index
    /// must check each length.
    /// </summary>
    public XDataItemBackground[] RewardBackgroundIcons;
    public UnityEngine.GameObject[] RewardFrames;
    public XDataItemIcon[] RewardIcons;
    public UnityEngine.GameObject[] SoulIndicatorObj;
    public UILabel StaminaLabel;
    public UISprite[] StarSprites;
    public UnityEngine.GameObject SweepButtonObj;
    public UILabel SweepItemLabel;
    public UILabel SweepLabel;
    public UnityEngine.GameObject SweepOnceButtonObj;
    public TweenPosition tweenPos;
    public XDataAdventureHeroAvatar HeroAvatar;
    public UIGrid HeroAvatarGrid;
    public UnityEngine.GameObject RankStarGroup;
}
