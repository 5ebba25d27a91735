/*
 * Holds references to every widget of a battle result screen as public fields that are filled in
 * the Unity Inspector. These include both sides' win/lose sprites, names and fighting power, the
 * dead-warrior and reward grids, per-hero experience rows, two sets of star rows, the chest panel,
 * the alliance-instance panel and the abyss-record panel. It also keeps a few delay, spacing and
 * fly-in tuning numbers. The class computes nothing itself: in Awake it hands its GameObject to
 * the CodeUpdateManager singleton under its class name, and Start is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.GameLogic;

public class XDataBattleResultFrameWrapper : MonoBehaviour
{
    #region Queue
    /// <summary>
    /// Unity does not serialize Queue&lt;T&gt;, so this queue is never set from the Inspector or
    /// saved with the prefab. It starts empty on every load, and any strings in it are added by
    /// code at runtime.
    /// </summary>
    public Queue<string> InvokingQueue = new Queue<string>();
    #endregion

    #region Components
    public GameObject MyDeadWarriorsGrid;
    public GameObject MyDeadItem;
    public GameObject EnemyDeadWarriorsGrid;
    public GameObject EnemyDeadItem;
    public GameObject RewardItemGrid;
    public GameObject RewardItem;
    public GameObject PlayPlayBack;
    public GameObject QuitUI;
    public GameObject FightingCapacityRoot;
    public GameObject FightingCapacityWin;
    public GameObject FightingCapacityLose;
    public UISprite LeftWinOrLoseSprite;
    public UILabel LeftWinOrLoseLabel;
    public UISprite LeftUserIcon;
    public UISprite LeftUserIconBack;
    public UILabel LeftUserName;
    public UILabel LeftUserFightingCap;
    public UISprite RightWinOrLoseSprite;
    public UILabel RightWinOrLoseLabel;
    public UISprite RightUserIcon;
    public UILabel RightUserName;
    public UILabel RightUserFightingCap;
    public UISprite RightUserIconBack;
    public GameObject NoBattleLostHint;
    public GameObject NoBattleRewardHint;
    public GameObject ViewOtherHeroButton;
    public GameObject WinObject;
    public GameObject WinText;
    public GameObject FailObject;
    public GameObject FailButtons;
    public GameObject FightAgainButton;
    public GameObject FightNextButton;
    public GameObject StarRoot;
    public GameObject StarRootNew;
    public GameObject HeroHeadRoot;
    /// <summary>
    /// The star and hero arrays get their lengths from the Inspector. Nothing here checks that
    /// parallel arrays such as HeroPic, HeroLevelLabel and HeroExpBar are the same size, so
    /// indexing them with one shared index relies on how the prefab was set up.
    /// </summary>
    public GameObject[] UnlockStars;
    public GameObject[] Stars;
    public GameObject[] UnlockStarsNew;
    public GameObject[] StarsNew;
    public GameObject[] HeroPic;
    public GameObject[] HeroLevelLabel;
    public GameObject[] HeroExpBar;
    public GameObject[] HeroExpTitle;
    public GameObject[] HeroExpLabel;
    public GameObject[] HeroExpFullLabel;
    public GameObject[] HeroLevelSprite;
    public UISprite[] HeroStarSprite;
    public UISprite[] HeroQulitySprite;
    public UISprite[] HeroQulitySpriteBack;
    public UISprite[] HeroDecoration;
    public GameObject WinTextObject;
    public GameObject LoseTextObject;
    public GameObject WinFlagObject;
    public GameObject LightObject;
    /// <summary>
    /// The 1.23f and 1.5f here are only defaults. Unity serializes public float fields, so a value
    /// saved on the prefab or scene replaces them when the object loads.
    /// </summary>
    public float showChestItemDelay = 1.23f;
    public float showContinueTextDelay = 1.5f;
    public GameObject DeadWarriorObject;
    public GameObject RewardObject;
    public GameObject EquipUpgradeHit;
    public GameObject AllianceObject;
    public UILabel AllianceCoin;
    public UILabel AllianceHonor;
    #region Chests
    public GameObject ResultRoot;
    public GameObject ChestsRoot;
    public GameObject BoxClose;
    public GameObject BoxOpen;
    public GameObject ChestsRewardItemGrid;
    public GameObject ChestsRewardItem;
    public GameObject HeroToBattleButton;
    public GameObject HeroToBattleHint;
    public GameObject NonConditionGroup;
    public GameObject ConditionGroup;
    public UILabel ConditionLabel;
    public Animation ChestsAnimation;
    public GameObject ClickToContinue;
    public GameObject[] LoseHintItems;
    /// <summary>
    /// These are plain serialized values, so a saved Inspector value also overrides the false, 50
    /// and -120 written here.
    /// </summary>
    public bool QuickSettedButtonPosition = false;
    public int chestItemSpace = 50;
    public int chestItemTargetYoffSet = -120;
    public GameObject AllianceInstanceRoot;
    public UILabel AllInsProgress;
    public GameObject AllInsProgressBar;
    public GameObject AllInsProgressBarPre;
    public UILabel AllInsDamage;
    public UILabel AllInsGold;
    public GameObject AbyssNewRecord;
    public UILabel AbyssNewRecordText;
    #endregion

    #region Flying
    /// <summary>
    /// These fly-in tuning values (0.2f, 0.5f, 170, 270, 0.5f) are also serialized and can be
    /// overridden per prefab. Only their defaults are fixed in code.
    /// </summary>
    public float flyDelay = 0.2f;
    public float flyDuration = 0.5f;
    public float flyStartYpos = 170;
    public float flyStartStartzRotate = 270;
    public float flyStartScale = 0.5f;
    #region Supper
    public GameObject SupperWinObject;
    #endregion
    #endregion
    #endregion
    #region MonoBehaviour
    void Awake()
    {
        // The key is GetType().Name, the runtime class name, rather than a literal. It is
        // "XDataBattleResultFrameWrapper" here, and a derived component would register under its
        // own name.
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {
    }
    #endregion
}
