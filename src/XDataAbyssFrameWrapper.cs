/*
 * Holds references for the main abyss screen, including chapter and level button templates, a UI
 * camera, paired chest objects and the reset, sweep and ticket widgets. Awake registers the
 * GameObject with the CodeUpdateManager singleton. Start and all five handlers have empty bodies.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAbyssFrameWrapper : MonoBehaviour
{
    private void Awake()
    {
        // GetType().Name gives the simple class name without a namespace, so the key here is
        // "XDataAbyssFrameWrapper". A subclass would register under its own name instead.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public void OnCloseBtn()
    {
    }

    public void OnChestBox0()
    {
    }

    public void OnChestBox1()
    {
    }

    public void OnSweepBtn()
    {
    }

    public void OnResetBtn()
    {
    }

    public XDataAbyssChapterBtn ChapterBtn;
    public XDataAbyssLevelBtn LevelBtn;
    public Transform CanvasTransform;
    public Camera uiCamera;
    public UILabel TitleLabel;
    public UILabel SwitchCountLabel;
    public UnityEngine.GameObject ChestBtn0;
    public UnityEngine.GameObject ChestBtn1;
    public UnityEngine.GameObject ChestGlow0;
    public UnityEngine.GameObject ChestGlow1;
    public UnityEngine.GameObject ResetBtnObj;
    public UnityEngine.GameObject SweepBtnObj;
    public UnityEngine.GameObject PassedLevelEdgeObj;
    public UnityEngine.GameObject UnpassedLevelEdgeObj;
    public UnityEngine.GameObject LevelBackgroundObj;
    public UISprite TicketSprite;
    public UILabel TicketLabel;
}
