/*
 * Exposes the crusade frame's buff and player grids with templates, counters, action buttons, four
 * TweenPosition references, a level indicator, the UI camera and the crusade coin label. Awake
 * binds the GameObject to the CodeUpdateManager singleton, and Start is empty.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCrusadeFrameWrapper : MonoBehaviour
{
    #region Components
    public UIGrid BuffGrid;
    public GameObject BuffTemplateItem;
    public UIGrid PlayerGrid;
    public GameObject PlayerTemplateItem;
    public UILabel remainCrusadeNum;
    public UILabel curWaveNum;
    public UILabel warriorNum;
    public GameObject HeroToBattleButton;
    public GameObject RewardButton;
    public GameObject ResetButton;
    public GameObject ReturnWarriorButton;
    public GameObject WaveInfoPanel;
    public GameObject StartButton;
    /// <summary>
    /// The four TweenPosition fields are separate components that must each be assigned in the
    /// Inspector, and an unassigned one is null.
    /// </summary>
    public TweenPosition posTweenTopRight;
    public TweenPosition posTweenTopLeft;
    public TweenPosition posTweenLeft;
    public TweenPosition posTweenBottomLeft;
    public GameObject LevelIndicatorObj;
    /// <summary>
    /// uiCamera is a plain serialized reference, so it is whatever camera the prefab wires in.
    /// </summary>
    public Camera uiCamera;
    public UILabel crusadeCoin;
    public GameObject QuitButton;
    public GameObject RaidButton;
    #endregion

    #region MonoBehaviour
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {
    }
    #endregion
}
