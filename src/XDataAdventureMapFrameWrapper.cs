/*
 * Holds references for the adventure map screen and declares handlers for chapter paging, closing,
 * map dragging, mode switching and four shortcut buttons, all with empty bodies. Awake registers
 * the GameObject with the CodeUpdateManager singleton under the runtime type name.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAdventureMapFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public void OnPreviousChapter()
    {
    }

    public void OnNextChapter()
    {
    }

    public void OnClose()
    {
    }

    /// <summary>
    /// The delta argument is not read by this body.
    /// </summary>
    public void OnMapDrag(Vector2 delta)
    {
    }

    public void OnSwitchMode()
    {
    }

    public void OnHeroListBtn()
    {
    }

    public void OnBackpackBtn()
    {
    }

    public void OnTaskBtn()
    {
    }

    public void OnDailyTaskBtn()
    {
    }

    /// <summary>
    /// An NGUI UIEventListener reference; nothing in this class subscribes to its events.
    /// </summary>
    public UIEventListener DragLayerListener;
    public UnityEngine.GameObject LevelMapObj;
    public UILabel ChapterTitleLabel;
    public XDataAdventureLevelButton XLevelBtn;
    /// <summary>
    /// StanimaLabel keeps its spelling, distinct from StaminaProgress below. Unity stores
    /// serialized values by field name, so renaming it drops the reference assigned in scenes and
    /// prefabs.
    /// </summary>
    public UILabel StanimaLabel;
    public UILabel LevelLabel;
    public UILabel ExLabel;
    public UISprite ExProgress;
    public UISprite StaminaProgress;
    public UnityEngine.GameObject ChestGroup;
    public Camera uiCamera;
    public UIButton PrevChapterBtn;
    public UIButton NextChapterBtn;
    public UILabel ModeLabel;
    public UnityEngine.GameObject NewMailIndicator;
    public UnityEngine.GameObject NewTaskIndicator;
    public UnityEngine.GameObject EliteBattleIndicator;
    public UnityEngine.GameObject NewDailyTaskIndicator;
    public UnityEngine.GameObject BagIndicator;
    public UnityEngine.GameObject HeroFormationIndicator;
    public UnityEngine.GameObject AdventureUI;
}
