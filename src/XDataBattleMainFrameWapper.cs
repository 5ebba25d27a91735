/*
 * Holds the widgets of the battle screen, all set in the inspector: control and formation boards,
 * action buttons, left and right player info with wall progress bars, warrior and spell arrays, a
 * camera, playback and surrender objects, auto-skill parts, arrow tweens, a boss block,
 * cross-server choices and a wave label. Awake hands the runtime type name and object to
 * CodeUpdateManager; Start is empty. The component reads or writes none of these fields itself, so
 * any change in layout happens in code elsewhere.
 */
using UnityEngine;

public class XDataBattleMainFrameWapper : MonoBehaviour
{
    /// <summary>
    /// These four boards are separate objects, so each can be shown or hidden alone.
    /// </summary>
    public GameObject SmallControlBoard; //小的控制板
    public GameObject ShowOrHideSprite; //小的控制板 Show Stat
    public GameObject FromationBoard; //阵型显示板
    public GameObject SoldierPanel; //大型控制板

    public GameObject ConfirmButton;
    public GameObject QuitButton;
    public GameObject SkipBattleButton;
    public GameObject SpeedUpButton;
    public GameObject PlayPlaybackButton;

    /// <summary>
    /// Head info objects for each side, kept apart from the label and sprite fields below.
    /// </summary>
    public GameObject EnemyHeadInfoObject;
    public GameObject UserHeadInfoObject;

    public UILabel SpeedUpLabel;
    public UILabel LeftUserLevel;
    public UILabel RightUserLevel;
    public UISprite LeftUserIcon;
    public UISprite RightUserIcon;
    public UILabel LeftUserName;
    public UILabel RightUserName;

    /// <summary>
    /// Each wall progress bar has its own number label, and the two are not linked here.
    /// </summary>
    public XDataProgressBarView LeftWall;
    public UILabel leftWallNum;

    public XDataProgressBarView RightWall;
    public UILabel rightWallNum;

    public GameObject ConfirmLayOutButton;

    /// <summary>
    /// Inspector-sized array; code indexing it must stay below its length, and it may be empty.
    /// </summary>
    public GameObject[] WarriorObjects;

    /// <summary>
    /// spellHeads and spellIndicator are separate arrays; nothing enforces that they have the same
    /// length.
    /// </summary>
    public GameObject[] spellHeads;
    public GameObject[] spellIndicator;

    public GameObject MainPlane;

    public GameObject Challenge;

    public Camera myCamera;
    public GameObject viewOther;

    public GameObject PlayBackQuit;
    public GameObject Surrender;

    public UILabel FightCapLeft;
    public UILabel FightCapRight;

    public GameObject AutoSkill;
    public GameObject AutoSkillActive;
    public GameObject AutoSkillLockIcon;

    /// <summary>
    /// Position tweens, played only when other code starts them.
    /// </summary>
    public TweenPosition LeftArrow;
    public TweenPosition RightArrow;

    //Boss战
    public GameObject BossRoot;
    /// <summary>
    /// Boss HP bars sized in the inspector, next to the boss name and icon.
    /// </summary>
    public GameObject[] BossHpBars;
    public UILabel BossName;
    public UISprite BossIcon;

    //跨服战
    public GameObject CrossArenaBtns;
    /// <summary>
    /// Three separate choice objects, not an array, so each is reached by name.
    /// </summary>
    public GameObject Choose1;
    public GameObject Choose2;
    public GameObject Choose3;

    public UILabel SequenceBattleWave;
    void Awake()
    {
        // Awake runs only once the object is active, so binding waits for activation.
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
	// Use this for initialization
	void Start () {
	
	}
}
