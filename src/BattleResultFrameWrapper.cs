/*
 * Drives the battle result screen. Awake copies the scene references from a sibling
 * XDataBattleResultFrameWrapper; SetResult then leads into SetWinResult, which resets the widgets
 * and lays out the screen for the current Battle3DState battle type. The screen is revealed in
 * stages by Unity Invoke timers, and the timer method names are also pushed onto InvokingQueue, so
 * PopOneInvokingItem (a tap) can bring the next pending stage forward and, once the queue is
 * spent, snap the buttons to their resting places. Most data is read from static state on
 * BattleResultFrame, Battle3DState, DataSysPlayBackData and the App data systems. The public
 * handlers near the end either leave for hero or equipment screens through the frame restore stack
 * and CloseBattleResultMsg, or restart or advance the battle after checking play counts and
 * stamina.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.GameState;
using LBE.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.Conf;

/// <summary>
/// Public fields hold scene references. When a sibling XDataBattleResultFrameWrapper is present,
/// Awake overwrites them from it, so Inspector values set on this component only stand when that
/// sibling is absent.
/// </summary>
public class BattleResultFrameWrapper : MonoBehaviour {
    /// <summary>
    /// Each grid and template pair is used by AddResultItem, which clones the template under the
    /// grid. ClearGrid spares MyDeadItem, EnemyDeadItem and RewardItem while it destroys the other
    /// children, so a template may sit inside its own grid.
    /// </summary>
    public GameObject MyDeadWarriorsGrid;
    public GameObject MyDeadItem;
    public GameObject EnemyDeadWarriorsGrid;
    public GameObject EnemyDeadItem;
    public GameObject RewardItemGrid;
    public GameObject RewardItem;

    /// <summary>
    /// PlayPlayBack and QuitUI start each result off-screen and slide to their rest positions.
    /// PopOneInvokingItem can stop those slides and place the buttons at once.
    /// </summary>
    public GameObject PlayPlayBack;
    public GameObject QuitUI;
    /// <summary>
    /// ShowPVP turns this root on. RefreshPvpUserInfo then shows FightingCapacityWin or
    /// FightingCapacityLose to match the left side's result.
    /// </summary>
    public GameObject FightingCapacityRoot;
    public GameObject FightingCapacityWin;
    public GameObject FightingCapacityLose;
    /// <summary>
    /// The Left widgets describe the local user (name and icon come from DataSysUser.ViewUser). The
    /// Right widgets get the opponent, filled in by InitiateUI.
    /// </summary>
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
    /// <summary>
    /// SetWinResult sets the text of NoBattleLostHint and whether it shows. NoBattleRewardHint
    /// shows when BattleResultFrame.rewards is empty.
    /// </summary>
    public GameObject NoBattleLostHint;
    public GameObject NoBattleRewardHint;
    /// <summary>
    /// ShowPVP activates this button after a PVP loss, except in alliance battles. It calls
    /// ViewOtherHero, which needs resultPlayback to be set.
    /// </summary>
    public GameObject ViewOtherHeroButton;
    
    /// <summary>
    /// SetWinResult hides all four. ShowNormalWinLose or the boss-level branch shows the win or
    /// fail pieces again, and ShowHeroOrFailButtons decides FailButtons after its timer fires.
    /// </summary>
    public GameObject WinObject;
    public GameObject WinText;
    public GameObject FailObject;
    public GameObject FailButtons;
    
    /// <summary>
    /// Both buttons slide in from buttonAniOffset beyond fightAgainPos or fightNextPos.
    /// SetWinResult hides them first and turns them on only for the battle types that allow a retry
    /// or a next level.
    /// </summary>
    public GameObject FightAgainButton;
    public GameObject FightNextButton;
    /// <summary>
    /// StarRoot, UnlockStars and Stars serve instance levels for which
    /// IsCurrentInstanceRequiresWingsResult is true. StarRootNew, UnlockStarsNew and StarsNew serve
    /// the other levels and elite instances. Each star array is indexed 0 to 2.
    /// </summary>
    public GameObject StarRoot;
    public GameObject StarRootNew;
        
    /// <summary>
    /// Holds the five hero slots. ShowHeroOrFailButtons shows it on wins, after its timer.
    /// </summary>
    public GameObject HeroHeadRoot;
    public GameObject[] UnlockStars;  
    public GameObject[] Stars;  
    public GameObject[] UnlockStarsNew;  
    public GameObject[] StarsNew;
    /// <summary>
    /// The hero arrays are indexed by slot. InitHeroPic and PopOneInvokingItem reach indexes 0 to 4
    /// directly, so every one of these arrays needs at least five entries.
    /// </summary>
    public GameObject[] HeroPic;
    public GameObject[] HeroLevelLabel;
    public GameObject[] HeroExpBar;
    public GameObject[] HeroExpTitle;
    public GameObject[] HeroExpLabel;
    public GameObject[] HeroExpFullLabel;
    public GameObject[] HeroLevelSprite;
    public UISprite[] HeroQulitySprite;
    public UISprite[] HeroQulitySpriteBack;
    public UISprite[] HeroDecoration;
    public UISprite[] HeroStarSprite;
    
    /// <summary>
    /// WinTextObject, WinFlagObject and LoseTextObject are the targets of the bounce-in ScaleFrom
    /// tweens in ShowNormalWinLose. LightObject follows isLeftWin in SetWinResult.
    /// </summary>
    public GameObject WinTextObject;
    public GameObject LoseTextObject;
    public GameObject WinFlagObject;
    public GameObject LightObject;
    public GameObject DeadWarriorObject;
    public GameObject RewardObject;
    public GameObject EquipUpgradeHit;

    /// <summary>
    /// Set by RefreshPvpUserInfo and SetWinResult, and read later by ShowHeroOrFailButtons when its
    /// timer fires. It therefore holds the result of the latest call.
    /// </summary>
    private bool isLeftWin;
    /// <summary>
    /// Gates the repositioning of DeadWarriorObject and RewardObject in the SetWinResult cases.
    /// While it is false, those objects keep their scene positions.
    /// </summary>
    private bool enablePosControl;

    /// <summary>
    /// For alliance battles, ShowRewardObjects shows AllianceObject in place of RewardObject.
    /// RefreshAllianceCoin and RefreshAllianceHonor write its two labels.
    /// </summary>
    public GameObject AllianceObject;
    public UILabel AllianceCoin;
    public UILabel AllianceHonor;

    /// <summary>
    /// ResultRoot and ChestsRoot are toggled as a pair. While ChestsRoot is active,
    /// PopOneInvokingItem treats a tap as a chest step instead of a result step.
    /// </summary>
    public GameObject ResultRoot;
    public GameObject ChestsRoot;
    public GameObject BoxClose;
    public GameObject BoxOpen;
    public GameObject ChestsRewardItemGrid;
    public GameObject ChestsRewardItem;
    public GameObject HeroToBattleButton;
    public GameObject HeroToBattleHint;
    /// <summary>
    /// QuickShowItem jumps the clip named "Take 001" on this Animation to its end, so the animation
    /// must contain a clip of that name.
    /// </summary>
    public Animation ChestsAnimation;
    public GameObject ClickToContinue;
    /// <summary>
    /// SetWinResult lays these hint objects out in a centred row, 180 units apart.
    /// </summary>
    public GameObject[] LoseHintItems;

    /// <summary>
    /// Shown only in the alliance instance case of SetWinResult, with the progress gained, two
    /// progress bars, damage and gold.
    /// </summary>
    public GameObject AllianceInstanceRoot;
    public UILabel AllInsProgress;
    /// <summary>
    /// Awake makes sure both bars carry a ProgressBarView, adding one when the sibling's object
    /// lacks it. AllInsProgressBarPre shows the progress before the battle and AllInsProgressBar
    /// the progress after it.
    /// </summary>
    public ProgressBarView AllInsProgressBar;
    public ProgressBarView AllInsProgressBarPre;
    public UILabel AllInsDamage;
    public UILabel AllInsGold;
    
    /// <summary>
    /// 英雄经验条 
    /// </summary>
    float[] heroExpProgress = new float[5];

    /// <summary>
    /// ShowNormalWinLose shows this instead of WinObject, WinText and LightObject on wins where
    /// IsCurrentInstanceRequiresWingsResult is true.
    /// </summary>
    public GameObject SupperWinObject;

    /// <summary>
    /// Shown when BattleResultFrame.newRecordType is above zero. Record types 1 and 2 each select
    /// their own localized text, and any other positive value leaves the label as it was.
    /// </summary>
    public GameObject AbyssNewRecord;
    public UILabel AbyssNewRecordText;

    /// <summary>
    /// Writes the integer into the label as plain text, for example 1250 becomes "1250".
    /// </summary>
    public void RefreshAllianceCoin(int num)
    {
        AllianceCoin.text = num.ToString();
    }

    /// <summary>
    /// Same as RefreshAllianceCoin, for the honor label.
    /// </summary>
    public void RefreshAllianceHonor(int num)
    {
        AllianceHonor.text = num.ToString();
    }

    // 控制缩放
    float scaleSize = 3;
    /// <summary>
    /// iTween.ScaleFrom starts a target at scaleSize (3x) in x and y and bounces it back to its
    /// current scale over scaleTime seconds. z stays at 1, so depth is unaffected.
    /// </summary>
    float scaleTime = 0.5f;

    /// <summary>
    /// The delay between ShowInstanceStars and InitStars, and between ShowExpandStars and
    /// InitExpandStars.
    /// </summary>
    float starShowDelay = 0.5f;
    /// <summary>
    /// These are the rest positions in local UI units. SetWinResult first pushes a button
    /// buttonAniOffset away and then tweens it back. For example, PlayPlayBack starts at (-384,
    /// -740) and QuitUI at (874, -240).
    /// </summary>
    Vector3 playplaybackButtonPos = new Vector3(-384, -240);
    Vector3 quitUIbuttonPos = new Vector3(374, -240);
    Vector3 fightAgainPos = new Vector3(-384, -146);
    Vector3 fightNextPos = new Vector3(366, -146);
    /// <summary>
    /// Distance in local units that the buttons start away from their rest positions: down for
    /// PlayPlayBack, right for QuitUI and FightNextButton, left for FightAgainButton.
    /// </summary>
    float buttonAniOffset = 500;
    /// <summary>
    /// These positions are used only when enablePosControl is true, to arrange DeadWarriorObject
    /// and RewardObject per battle type.
    /// </summary>
    Vector3 deadWarriorsPos = new Vector3(0, -96);
    Vector3 rewardItemsPos = new Vector3(0, -224);
    Vector3 upperDeadWarriorPos = new Vector3(0, 15);

    /// <summary>
    /// Method names of pending Invoke stages, in the order they were scheduled. PopOneInvokingItem
    /// removes names from the front and runs the first one that is still pending. Awake may replace
    /// this with the sibling's queue, and since Queue is a reference type both components then
    /// share one instance.
    /// </summary>
    public Queue<string> InvokingQueue = new Queue<string>();

    /// <summary>
    /// The sibling component that supplies the scene references. SetWinResult also reads
    /// NonConditionGroup, ConditionGroup and ConditionLabel through it, so the sibling must be
    /// present before SetWinResult runs.
    /// </summary>
    private XDataBattleResultFrameWrapper baseType = null;
    // 控制宝箱
    private bool isOpeningChests = false;
    /// <summary>
    /// Maps each chest reward object to its final local position. ShowChestsItems tweens every key
    /// toward its value and QuickShowItem snaps every key onto it. When the map is empty, both
    /// loops do nothing.
    /// </summary>
    private Dictionary<GameObject, Vector3> chestsItemTargetPosDic = new Dictionary<GameObject, Vector3>();

    public float showChestItemDelay = 1.23f;
    public float showContinueTextDelay = 1.5f;

    public int chestItemSpace = 50;
    public int chestItemTargetYoffSet = -120;

    /// <summary>
    /// Item i of the chest fly-in waits i * flyDelay before it moves. With 0.2 and four items the
    /// delays are 0, 0.2, 0.4 and 0.6 seconds, and PlayItemFlySound repeats at the same interval so
    /// the sounds line up with the items.
    /// </summary>
    public float flyDelay = 0.2f;
    public float flyDuration = 0.5f;
    /// <summary>
    /// The start pose of a chest item's fly-in: position (0, flyStartYpos, 0), z rotation
    /// flyStartStartzRotate degrees, scale flyStartScale. Each item moves to its target position
    /// with zero rotation and unit scale over flyDuration.
    /// </summary>
    public float flyStartYpos = 170f;
    public float flyStartStartzRotate = 270f;

    public float flyStartScale = 0.5f;

    /// <summary>
    /// Set to true once PopOneInvokingItem has stopped the button tweens and placed the buttons, so
    /// later taps with an empty queue do nothing. SetWinResult sets it back to false for each new
    /// result.
    /// </summary>
    public bool QuickSettedButtonPosition = false;

    /// <summary>
    /// Copies every reference and tuning value from the sibling XDataBattleResultFrameWrapper, if
    /// there is one. This runs before any other method here touches the fields.
    /// </summary>
    void Awake()
    {
        baseType = GetComponent<XDataBattleResultFrameWrapper>();

        if (baseType != null)
        {
            // Mirrors the sibling's enabled flag, so this behaviour starts disabled whenever the
            // sibling is disabled.
            this.enabled = baseType.enabled;
            MyDeadWarriorsGrid =  baseType.MyDeadWarriorsGrid;
            MyDeadItem = baseType.MyDeadItem;
            EnemyDeadWarriorsGrid = baseType.EnemyDeadWarriorsGrid;
            EnemyDeadItem = baseType.EnemyDeadItem;
            RewardItemGrid = baseType.RewardItemGrid;
            RewardItem = baseType.RewardItem;

            PlayPlayBack = baseType.PlayPlayBack;
            QuitUI = baseType.QuitUI;
            FightingCapacityRoot = baseType.FightingCapacityRoot;
            FightingCapacityWin = baseType.FightingCapacityWin;
            FightingCapacityLose = baseType.FightingCapacityLose;
            LeftWinOrLoseSprite = baseType.LeftWinOrLoseSprite;
            LeftWinOrLoseLabel = baseType.LeftWinOrLoseLabel;
            LeftUserIcon = baseType.LeftUserIcon;
            LeftUserIconBack = baseType.LeftUserIconBack;
            LeftUserName = baseType.LeftUserName;
            LeftUserFightingCap = baseType.LeftUserFightingCap;
            RightWinOrLoseSprite = baseType.RightWinOrLoseSprite;
            RightWinOrLoseLabel = baseType.RightWinOrLoseLabel;
            RightUserIcon = baseType.RightUserIcon;
            RightUserName = baseType.RightUserName;
            RightUserFightingCap = baseType.RightUserFightingCap;
            RightUserIconBack = baseType.RightUserIconBack;
            NoBattleLostHint = baseType.NoBattleLostHint;
            NoBattleRewardHint = baseType.NoBattleRewardHint;
            ViewOtherHeroButton = baseType.ViewOtherHeroButton;
            WinObject = baseType.WinObject;
            WinText = baseType.WinText;
            FailObject = baseType.FailObject;
            FailButtons = baseType.FailButtons;
            FightAgainButton = baseType.FightAgainButton;
            FightNextButton = baseType.FightNextButton;
            StarRoot = baseType.StarRoot;
            StarRootNew = baseType.StarRootNew;
            HeroHeadRoot = baseType.HeroHeadRoot;
            UnlockStars = baseType.UnlockStars;
            Stars = baseType.Stars;
            UnlockStarsNew = baseType.UnlockStarsNew;
            StarsNew = baseType.StarsNew;
            HeroPic = baseType.HeroPic;
            HeroLevelLabel = baseType.HeroLevelLabel;
            HeroExpBar = baseType.HeroExpBar;
            HeroExpTitle = baseType.HeroExpTitle;
            HeroExpLabel = baseType.HeroExpLabel;
            HeroExpFullLabel = baseType.HeroExpFullLabel;
            HeroLevelSprite = baseType.HeroLevelSprite;
            HeroQulitySprite = baseType.HeroQulitySprite;
            HeroQulitySpriteBack = baseType.HeroQulitySpriteBack;
            HeroDecoration = baseType.HeroDecoration;
            HeroStarSprite = baseType.HeroStarSprite;
            WinTextObject = baseType.WinTextObject;
            LoseTextObject = baseType.LoseTextObject;
            WinFlagObject = baseType.WinFlagObject;
            LightObject = baseType.LightObject;
            DeadWarriorObject = baseType.DeadWarriorObject;
            RewardObject = baseType.RewardObject;
            EquipUpgradeHit = baseType.EquipUpgradeHit;
            AllianceObject = baseType.AllianceObject;
            AllianceCoin = baseType.AllianceCoin;
            AllianceHonor = baseType.AllianceHonor;
            ResultRoot = baseType.ResultRoot;
            ChestsRoot = baseType.ChestsRoot;
            BoxClose = baseType.BoxClose;
            BoxOpen = baseType.BoxOpen;
            ChestsRewardItemGrid = baseType.ChestsRewardItemGrid;
            ChestsRewardItem = baseType.ChestsRewardItem;
            HeroToBattleButton = baseType.HeroToBattleButton;
            HeroToBattleHint = baseType.HeroToBattleHint;
            ChestsAnimation = baseType.ChestsAnimation;
            ClickToContinue = baseType.ClickToContinue;
            LoseHintItems = baseType.LoseHintItems;
            // This shares the sibling's queue object instead of keeping the one created by the
            // field initializer.
            InvokingQueue = baseType.InvokingQueue;
            QuickSettedButtonPosition = baseType.QuickSettedButtonPosition;
            showChestItemDelay = baseType.showChestItemDelay;
            showContinueTextDelay = baseType.showContinueTextDelay;
            chestItemSpace = baseType.chestItemSpace;
            chestItemTargetYoffSet = baseType.chestItemTargetYoffSet;
            flyDelay = baseType.flyDelay;
            flyDuration = baseType.flyDuration;
            flyStartYpos = baseType.flyStartYpos;
            flyStartStartzRotate = baseType.flyStartStartzRotate;
            flyStartScale = baseType.flyStartScale;
            AllianceInstanceRoot = baseType.AllianceInstanceRoot;
            AllInsProgress = baseType.AllInsProgress;
            // The sibling stores this bar as a GameObject. The view is taken from it, or added
            // when missing, so SetProgress in the alliance instance case has a component to call.
            AllInsProgressBar = baseType.AllInsProgressBar.GetComponent<ProgressBarView>();
            if (AllInsProgressBar == null)
            {
                AllInsProgressBar = baseType.AllInsProgressBar.AddComponent<ProgressBarView>();
            }
            // Same lookup-or-add for the bar that shows the progress before the battle.
            AllInsProgressBarPre = baseType.AllInsProgressBarPre.GetComponent<ProgressBarView>();
            if (AllInsProgressBarPre == null)
            {
                AllInsProgressBarPre = baseType.AllInsProgressBarPre.AddComponent<ProgressBarView>();
            }
            AllInsDamage = baseType.AllInsDamage;
            AllInsGold = baseType.AllInsGold;
            SupperWinObject = baseType.SupperWinObject;
            AbyssNewRecord = baseType.AbyssNewRecord;
            AbyssNewRecordText = baseType.AbyssNewRecordText;
        }
    }

    // 点击快速显示当前宝箱的物品
    public void QuickShowItem()
    {
        // Fast-forwards the chest opening. It cancels the pending continue-text and fly-sound
        // timers, shows the continue prompt and the item grid at once, then disables each item's
        // position, scale and rotation tweens and places the item at its target with unit scale.
        CancelInvoke("ShowClickToContinue");
        CancelInvoke("PlayItemFlySound");

        ClickToContinue.SetActive(true);
        ChestsRewardItemGrid.SetActive(true);
        foreach (KeyValuePair<GameObject, Vector3> item in chestsItemTargetPosDic)
        {
            var target = item.Key;
            TweenPosition tp = target.GetComponent<TweenPosition>();
            if(null!=tp)
            {
                tp.enabled = false;
            }

            TweenScale ts = target.GetComponent<TweenScale>();
            if(null != ts)
            {
                ts.enabled = false;
            }

            TweenRotation tr = target.GetComponent<TweenRotation>();
            if(null != tr)
            {
                tr.enabled = false;
            }

            // Setting normalizedTime to 1 and sampling poses the chest at the last frame of the
            // clip. Because this sits inside the loop, it happens only when the dictionary holds
            // at least one item.
            ChestsAnimation["Take 001"].normalizedTime = 1.0f;
            ChestsAnimation.Sample();

            // The tweens are disabled first because an enabled UITweener would overwrite the
            // position and scale on its next update.
            item.Key.transform.localPosition = item.Value;
            item.Key.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Handles a tap on the result screen, one step per call. During the chest stage, a tap either
    /// fast-forwards the opening or leaves the chests for the results. Otherwise it completes the
    /// hero experience bars, then brings the next pending timer stage forward; when no stage is
    /// left, it stops the button slides and places the buttons once.
    /// </summary>
    public void PopOneInvokingItem()
    {
        // The first tap while the chest is opening shows everything at once and clears
        // isOpeningChests. The next tap, or any tap after ShowClickToContinue has run, goes
        // through ShowResultAfterChestsShow.
        if (ChestsRoot.activeSelf)
        {
            if (isOpeningChests)
            {
                QuickShowItem();
                isOpeningChests = false;
            }
            else
            {
                ShowResultAfterChestsShow();
            }

            return;
        }

        // Sets each hero bar to the final progress that InitHeroPic stored, which ends any bar
        // animation still running. Slots InitHeroPic did not fill keep whatever heroExpProgress
        // already holds, zero at first.
        for (int i = 0; i < 5; i++)
        {
            HeroExpBar[i].GetComponent<ProgressBarView>().SetProgress(heroExpProgress[i]);
        }

        bool invoked = false;
        // Names whose timer has already fired are dropped. The first name still pending is
        // cancelled and rescheduled 0.01 seconds out, so one tap brings forward one stage.
        // Example: with ShowHeroOrFailButtons then ShowRewardObjects both pending, tap one runs
        // the hero buttons, tap two the rewards, and tap three finds the queue empty and places
        // the buttons.
        while (InvokingQueue.Count > 0)
        {
            string toBePopMethodName = InvokingQueue.Dequeue();
            if (!IsInvoking(toBePopMethodName))
            {
                continue;
            }
            CancelInvoke(toBePopMethodName);
            Invoke(toBePopMethodName, 0.01f);
            invoked = true;
            break;
        }

        if (invoked)
        {
            return;
        }

        // Stopping the iTweens first matters because a MoveTo still running would keep moving the
        // buttons after they are set to their rest positions.
        if (!QuickSettedButtonPosition)
        {
            iTween.Stop(PlayPlayBack);
            iTween.Stop(QuitUI);
            iTween.Stop(FightAgainButton);
            iTween.Stop(FightNextButton);

            if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance && Battle3DState.CurrInstanceLevelConfig.SoldierType == (int)ESoldierType.BOSS)
            {
                //BOSS关 播放战斗结束时不移动我军按钮 不允许点击我军播放
            }
            else
            {
                // On every other level the playback and fight-again buttons are placed as well.
                // FightAgainButton moves even if SetWinResult left it hidden.
                PlayPlayBack.transform.localPosition = playplaybackButtonPos;
                FightAgainButton.transform.localPosition = fightAgainPos;
            }

            QuitUI.transform.localPosition = quitUIbuttonPos;

            // AllFinish places FightNextButton. This covers the case where its tween was stopped
            // before its oncomplete callback ran.
            AllFinish();

            QuickSettedButtonPosition = true;
        }
    }

    /// <summary>
    /// Fills in the PVP header. Both win/lose sprites and labels are set from the left side's
    /// result, the left name and icon come from the local user, and the opponent's name, icon and
    /// both fighting capacities are chosen by battle type through InitiateUI. isLeftWin is stored
    /// for ShowHeroOrFailButtons.
    /// </summary>
    void RefreshPvpUserInfo(bool leftWin)
    {
        isLeftWin = leftWin;

        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        // The two sides get opposite sprite names and text keys. For example, when leftWin is true
        // the left shows "icon_win1" with "text_647" and the right shows "icon_lost" with
        // "text_648".
        LeftWinOrLoseSprite.spriteName = leftWin ? "icon_win1" : "icon_lost";
        LeftWinOrLoseLabel.text = MultilanguageMgr.GetMutiText(leftWin ? "text_647" : "text_648");
        RightWinOrLoseSprite.spriteName = !leftWin ? "icon_win1" : "icon_lost";
        RightWinOrLoseLabel.text = MultilanguageMgr.GetMutiText(!leftWin ? "text_647" : "text_648");
        LeftUserName.text = user.ViewUser.userInfo.name;
        LeftUserIcon.spriteName = UIUtils.GetUserIcon(user.ViewUser.userInfo.icon);
        LeftUserIconBack.spriteName = "panel_changtaikuang";
        RightUserIconBack.spriteName = "panel_changtaikuang";

        // The winner's capacity badge bounces in while the other badge is hidden. The two label
        // colour sets are swapped between sides, so the winning side's label always gets the same
        // effect and gradient colours.
        if (leftWin)
        {
            FightingCapacityWin.SetActive(true);
            iTween.ScaleFrom(FightingCapacityWin, iTween.Hash("x", scaleSize, "y", scaleSize, "z", 1f, "time", scaleTime, "easetype", iTween.EaseType.easeOutBounce));
            FightingCapacityLose.SetActive(false);
            LeftWinOrLoseLabel.effectColor = new Color(120.0f / 255.0f, 12.0f / 255.0f, 0);
            LeftWinOrLoseLabel.gradientBottom = new Color(1, 184.0f / 255.0f, 0);
            LeftWinOrLoseLabel.gradientTop = new Color(253.0f / 255.0f, 229.0f / 255.0f, 155.0f / 255.0f);
            RightWinOrLoseLabel.effectColor = new Color(0, 77.0f / 255.0f, 19.0f / 255.0f);
            RightWinOrLoseLabel.gradientBottom = new Color(114.0f / 255.0f, 174.0f / 255.0f, 0);
            RightWinOrLoseLabel.gradientTop = new Color(190.0f / 255.0f, 1, 0);
        }
        else
        {
            FightingCapacityWin.SetActive(false);
            FightingCapacityLose.SetActive(true);
            iTween.ScaleFrom(FightingCapacityLose, iTween.Hash("x", scaleSize, "y", scaleSize, "z", 1f, "time", scaleTime, "easetype", iTween.EaseType.easeOutBounce));

            RightWinOrLoseLabel.effectColor = new Color(120.0f / 255.0f, 12.0f / 255.0f, 0);
            RightWinOrLoseLabel.gradientBottom = new Color(1, 184.0f / 255.0f, 0);
            RightWinOrLoseLabel.gradientTop = new Color(253.0f / 255.0f, 229.0f / 255.0f, 155.0f / 255.0f);
            LeftWinOrLoseLabel.effectColor = new Color(0, 77.0f / 255.0f, 19.0f / 255.0f);
            LeftWinOrLoseLabel.gradientBottom = new Color(114.0f / 255.0f, 174.0f / 255.0f, 0);
            LeftWinOrLoseLabel.gradientTop = new Color(190.0f / 255.0f, 1, 0);
        }

        // Each battle type reads its opponent from a different data source. InitiateUI also reads
        // resultPlayback, which ClearAll sets. Types not listed here leave the right name, icon
        // and both capacity labels as they were.
        switch (Battle3DState.CurrentBattleType)
        {
            case EBattle3DType.eRobSlave:
                // Both opponent lists must be non-empty; if either is empty, the right side is not
                // filled. Only the first entry of each list is used.
                if(DataSysWarrior.OppoNames.Count > 0 && DataSysWarrior.OppoIcons.Count > 0)
                {
                    InitiateUI(DataSysWarrior.OppoNames[0], DataSysWarrior.OppoIcons[0], resultPlayback);
                }
                break;
            case EBattle3DType.eRescueSlave:
                if (DataSysWarrior.OppoNames.Count > 0 && DataSysWarrior.OppoIcons.Count > 0)
                {
                    InitiateUI(DataSysWarrior.OppoNames[0], DataSysWarrior.OppoIcons[0], resultPlayback);
                }
                break;
            case EBattle3DType.eChickRunFight:
                DataSysChickenRun chickenRun = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;

                // Uses the first cached attack report and shows its defence side as the opponent.
                rpc.PBBattleReport report = chickenRun.CachedAttackReports[0];

                InitiateUI(report.defence.nickname, report.defence.icon, resultPlayback);
                break;
            case EBattle3DType.eArena:
                view.PBViewPVPOpponent arenaOpponentInfo = DataSysBattleList.CurrentOpponentInfo;
                InitiateUI(arenaOpponentInfo.userSimple.name, arenaOpponentInfo.userSimple.icon, resultPlayback);
                break;
		    case EBattle3DType.eLoot:
			    view.PBViewPVPOpponent lootOpponentInfo = DataSysPlayBackData.LootTarget;
			    InitiateUI(lootOpponentInfo.userSimple.name, lootOpponentInfo.userSimple.icon, resultPlayback);
			    break;
            case EBattle3DType.eCrusade:
                view.PBViewCrusade.PBOpponent crusadeOpponentInfo = LittleEmpire2.GameLogic.UI.CrusadeChallengeFrame.Instance.opponent;
                InitiateUI(crusadeOpponentInfo.nickname, crusadeOpponentInfo.icon, resultPlayback);
                break;
            case EBattle3DType.eAllianceBattle:
                view.PBViewUserSimple allianceOpponentInfo = DataSysAlliance.CurrentOpponentUser;
                InitiateUI(allianceOpponentInfo.name, allianceOpponentInfo.icon, resultPlayback);
                break;
            case EBattle3DType.eRandomAttack:
                InitiateUI(BattleResultFrame.Instance.tempOppName, BattleResultFrame.Instance.tempOppIcon, resultPlayback);
			    break;
        }

        RightUserIcon.gameObject.SetActive(false);//这条语句是为了写一次隐藏,一次激活，使Activly调用周期中有Hide和Show的状态，便于其内部调用TurnOff和TurnOn
        RightUserIcon.gameObject.SetActive(true);
        // A depth of 21 draws the icon above NGUI widgets of lower depth in the same panel.
        // SetDirty makes the UIPanel rebuild its draw calls, so the new sprite and depth take
        // effect.
        RightUserIcon.depth = 21;
        this.GetComponent<UIPanel>().SetDirty();
    }

    /// <summary>
    /// Sets the opponent's name and icon, then computes both fighting capacities from the playback.
    /// Each side's army array is converted with PlaybackElem.ToIntsInts, loaded into an ArmyInfo
    /// with the playback's versionId, rated by PowerRankManager, and cast to int, which truncates
    /// (a rating of 1234.8 shows "1234").
    /// </summary>
    private void InitiateUI(string name, int icon, PlaybackData playback)
    {
        RightUserName.text = name;
        RightUserIcon.spriteName = UIUtils.GetUserIcon(icon);

        ArmyInfo info_1 = new ArmyInfo();
        info_1.Initiate(PlaybackElem.ToIntsInts(playback.leftArmyData.ToArray()), playback.versionId);
        LeftUserFightingCap.text = ((int)LBE.Ralrorex.PowerRankManager.Instance.Compute(info_1)).ToString();

        ArmyInfo info_2 = new ArmyInfo();
        info_2.Initiate(PlaybackElem.ToIntsInts(playback.rightArmyData.ToArray()), playback.versionId);
        RightUserFightingCap.text = ((int)LBE.Ralrorex.PowerRankManager.Instance.Compute(info_2)).ToString();
    }

    /// <summary>
    /// Runs from a timer that SetWinResult starts. A win hides the fail buttons and shows the hero
    /// heads; a loss does the reverse. A win in an instance battle with a Battle3DState active also
    /// starts loading the next battle.
    /// </summary>
    void ShowHeroOrFailButtons()
    {
        if (isLeftWin)
        {
            FailButtons.SetActive(false);
            HeroHeadRoot.SetActive(true);

            Battle3DState gameState = App.Game.GameStateMgr.ActiveState as Battle3DState;
            if (gameState != null && Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
            {
                LoadNextBattle();
            }

        }
        else
        {
            FailButtons.SetActive(true);
            HeroHeadRoot.SetActive(false);
        }
    }

    void ShowDeadWarriorsObjects()
    {
    }

    /// <summary>
    /// Runs from a timer. Alliance battles show the alliance coin and honor panel instead of the
    /// normal reward panel; every other type shows the reward panel.
    /// </summary>
    void ShowRewardObjects()
    {
        if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceBattle)
        {
            RewardObject.SetActive(false);
            AllianceObject.SetActive(true);
        }
        else
        {
            RewardObject.SetActive(true);
            AllianceObject.SetActive(false);
        }
    }

    /// <summary>
    /// 判断是否为宝箱里的物品
    /// </summary>
    /// <param name="gid"></param>
    /// <returns></returns>
    bool IsChestItem(int gid)
    {
        // True for gem, gem-fragment and artifact global ids, as judged by the GlobalType
        // extension checks.
        if (((GlobalType)gid).IsGem() ||
            ((GlobalType)gid).IsGemFragment() ||
            ((GlobalType)gid).IsArtifact())
        {
            return true;
        }

        return false;

    }

    /// <summary>
    /// Entry point for a new result. It clears earlier timers, opens the alliance instance reward
    /// popup when there are rewards, and then shows the result screen directly for both outcomes.
    /// </summary>
    public void SetResult(bool leftWin)
    {
        // CancelInvoke with no argument cancels every pending Invoke on this behaviour.
        // InvokingQueue is not cleared; leftover names are skipped later because IsInvoking
        // reports them as no longer pending.
        CancelInvoke();

        HeroToBattleButton.SetActive(false);

        //联盟副本奖励
        if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceInstance && BattleResultFrame.allianceReward.Count > 0)
        {
            // The rewards are given to ReceiveRewardFrame before it is activated, and the title is
            // set after activation. The result screen still carries on below.
            ReceiveRewardFrame instance = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
            instance.Rewards = BattleResultFrame.allianceReward;

            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
            instance.SetTitle(MultilanguageMgr.GetMutiText("text_1772"));
        }
        
        if (leftWin)
        {
            if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
            {
                UpdateHeroToBattleIndicator();
            }

            bool hasChests = false;
            List<BattleResultInfo> chestsList = new List<BattleResultInfo>();

            // BattleResultFrame.rewards is a flat list of triples: gid, count, level. For example
            // [501, 3, 1, 502, 1, 2] holds two rewards. The loop reads i + 1 and i + 2, so the
            // list length must be a multiple of three.
            for (int i = 0; i < BattleResultFrame.rewards.Count; i += 3)
            {
                int Gid = BattleResultFrame.rewards[i];
                if (IsChestItem(Gid))
                {
                    hasChests = true;
                    BattleResultInfo info = new BattleResultInfo();
                    info.Gid = BattleResultFrame.rewards[i];
                    info.Num = BattleResultFrame.rewards[i + 1];
                    info.Level = BattleResultFrame.rewards[i + 2];
                    chestsList.Add(info);
                }
            }

            // A win goes straight to the results view, which hides the chest root and calls
            // SetWinResult(true).
            ShowResultAfterChestsShow();
        }
        else
        {
            // A loss makes the same root switch inline, then lays out the loss view.
            ChestsRoot.SetActive(false);
            ResultRoot.SetActive(true);
            SetWinResult(leftWin);
        }
    }

    /// <summary>
    /// Runs from a timer. It shows the continue prompt and clears isOpeningChests, so the next
    /// PopOneInvokingItem leaves the chest stage instead of fast-forwarding it.
    /// </summary>
    void ShowClickToContinue()
    {
        ClickToContinue.SetActive(true);
        isOpeningChests = false;
    }

    /// <summary>
    /// Plays the chest-open sound, then gives every chest item new position, scale and rotation
    /// tweens with a staggered delay. It sets up one fly sound per item and shows the item grid.
    /// </summary>
    void ShowChestsItems()
    {
        int i = 0;
        App.SoundMgr.Play("baoxiangopen", false, 1, false);

        foreach (KeyValuePair<GameObject, Vector3> item in chestsItemTargetPosDic)
        {
            TweenPosition tp = item.Key.AddComponent<TweenPosition>();
            tp.gameObject.transform.localScale = new Vector3(0, flyStartYpos, 0);
            tp.from = new Vector3(0, flyStartYpos, 0);
            tp.to = item.Value;
            tp.delay = i * flyDelay;
            tp.duration = flyDuration;
            tp.PlayForward();

            TweenScale ts = item.Key.AddComponent<TweenScale>();
            // Starting at zero scale keeps each item hidden until its delayed scale tween begins
            // and jumps it to flyStartScale.
            ts.gameObject.transform.localScale = Vector3.zero;
            ts.from = new Vector3(flyStartScale, flyStartScale, 1.0f);
            ts.to = Vector3.one;
            ts.delay = i * flyDelay;
            ts.duration = flyDuration;
            ts.PlayForward();

            TweenRotation tr = item.Key.AddComponent<TweenRotation>();
            tr.gameObject.transform.localEulerAngles = new Vector3(0, 0, flyStartStartzRotate);
            tr.from = new Vector3(0, 0, flyStartStartzRotate);
            tr.to = new Vector3(0, 0, 0);
            tr.delay = i * flyDelay;
            tr.duration = flyDuration;
            tr.PlayForward();

            ++i;
        }

        // One fly sound per item. The first plays 0.1 s after this call and the rest follow
        // flyDelay apart, for example at 0.1, 0.3 and 0.5 s for three items with a flyDelay of
        // 0.2.
        leftPlaySoundNumber = i;
        Invoke("PlayItemFlySound",0.1f);

        ChestsRewardItemGrid.SetActive(true);
    }

    /// <summary>
    /// Number of fly sounds left to play. ShowChestsItems sets it and PlayItemFlySound counts it
    /// down.
    /// </summary>
    private int leftPlaySoundNumber = 0;
    /// <summary>
    /// Plays one sound and reschedules itself while sounds remain. With a count of 0, one sound
    /// still plays, the count drops to -1, and the chain stops.
    /// </summary>
    void PlayItemFlySound()
    {
        App.SoundMgr.Play(AudioResources.drawout_item2, false, false, 1);
        leftPlaySoundNumber--;
        if (leftPlaySoundNumber > 0)
        {
            Invoke("PlayItemFlySound", flyDelay);
        }
        
    }

    /// <summary>
    /// Leaves the chest view and lays out the result as a win. It is called on wins by SetResult,
    /// and by PopOneInvokingItem when the chest root is active and not opening.
    /// </summary>
    public void ShowResultAfterChestsShow()
    {
        ChestsRoot.SetActive(false);
        ResultRoot.SetActive(true);
        SetWinResult(true);
    }

    /// <summary>
    /// Asks the active battle state, if it is a Battle3DState, to load the next battle, passing
    /// false. It does nothing in any other game state.
    /// </summary>
    void LoadNextBattle()
    {
        Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
        if (battleState != null)
        {
            battleState.TryLoadNextBattle(false);
        }
    }

    /// <summary>
    /// Builds the whole result view for one outcome. It places the loss hints, hides and resets
    /// every section, starts the hero or fail button timer, sets the loss and reward hints, fills
    /// in the heroes and plays the result sound, then lets the battle-type switch choose which
    /// header, stars, buttons and timed stages appear.
    /// </summary>
    void SetWinResult(bool leftWin)
    {
        Logger.LogYellow("SetWinResult, leftWin:" + leftWin);

        #region 失败界面血条栏部置位
        if (!leftWin)
        {
            //失败界面 调节文本位置
            List<int> loseHintTypes = CalculateLoseHintTypes();
            // The hints are centred on x = 0, 180 units apart: x = -(n - 1) * 90 + j * 180. For
            // three hints that gives -180, 0 and 180; a single hint sits at 0.
            List<GameObject> targetGoList = new List<GameObject>();
            foreach (int i in loseHintTypes)
            {
                // LoseHintItems is indexed by the LoseHintPriority value, so the array must have an
                // entry for every value that CalculateLoseHintTypes can return.
                targetGoList.Add(LoseHintItems[i]);
            }

            int loseHintPosX = -(targetGoList.Count - 1) * 90;
            for (int j = 0; j < targetGoList.Count; j++)
            {
                targetGoList[j].transform.localPosition = new Vector3(loseHintPosX + j * 180, targetGoList[j].transform.localPosition.y, targetGoList[j].transform.localPosition.z);
                targetGoList[j].SetActive(true);
            }
        }
        #endregion

        // Every section starts hidden, so only what the chosen case or a later timer turns on is
        // visible. This also re-arms the button placement that PopOneInvokingItem does once per
        // result.
        isLeftWin = leftWin;
        LightObject.SetActive(isLeftWin);
        WinObject.SetActive(false);
        WinText.SetActive(false);
        FailObject.SetActive(false);
        FailButtons.SetActive(false);
        HeroHeadRoot.SetActive(false);
        DeadWarriorObject.SetActive(false);
        RewardObject.SetActive(false);
        StarRoot.SetActive(false);
		StarRootNew.SetActive(false);
        ViewOtherHeroButton.SetActive(false);
        FightingCapacityRoot.SetActive(false);
        FightAgainButton.SetActive(false);
        FightNextButton.SetActive(false);
        QuickSettedButtonPosition = false;
        // The normal group shows by default. Only a raid instance lost through a broken constraint
        // swaps in the condition group.
        baseType.NonConditionGroup.SetActive(true);
        baseType.ConditionGroup.SetActive(false);

        AllianceInstanceRoot.SetActive(false);

        AbyssNewRecord.SetActive(false);

        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

        // Below user level 2 the quit button is hidden. At level 2 and above this line leaves the
        // button in its current state.
        if (user.ViewUser.level < 2)
        {
            QuitUI.SetActive(false);
        }


        // Outside alliance battles and alliance instances, the hero-or-fail buttons appear on a
        // timer: 0.5 s for a boss instance win and 1.5 s otherwise. The name is queued so a tap
        // can bring it forward.
        if (Battle3DState.CurrentBattleType != EBattle3DType.eAllianceBattle &&
            Battle3DState.CurrentBattleType != EBattle3DType.eAllianceInstance)
        {
            if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance && Battle3DState.CurrInstanceLevelConfig.SoldierType == (int)ESoldierType.BOSS && leftWin)
            {
                //BOSS关 播放战斗结束时不移动我军按钮 不允许点击我军播放
                Invoke("ShowHeroOrFailButtons", 0.5f);
            }
            else
            {
                Invoke("ShowHeroOrFailButtons", 1.5f);

            }
            InvokingQueue.Enqueue("ShowHeroOrFailButtons");
        }

        // Pushes both buttons off-screen. The MoveTo tweens in the switch bring them back, and
        // PopOneInvokingItem can place them directly.
        PlayPlayBack.transform.localPosition = playplaybackButtonPos + Vector3.down * buttonAniOffset;
        QuitUI.transform.localPosition = quitUIbuttonPos + Vector3.right * buttonAniOffset;
        
        // Users below rookieProtectEndLevel always see the "text_707" hint. Above that level the
        // "text_708" hint shows only when none of the left side's warriors died.
        var useLvNum = App.Game.ConfigureMgr.Cfg.globalConf.rookieProtectEndLevel;
        if (user.ViewUser.level < useLvNum)
        {
            NoBattleLostHint.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText("text_707");
            NoBattleLostHint.SetActive(true);
        }
        else
        {
            NoBattleLostHint.SetActive(0 == BattleResultFrame.Summary.leftWarriorDead.Count);
            NoBattleLostHint.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText("text_708");
        }

        NoBattleRewardHint.SetActive(0 == BattleResultFrame.rewards.Count);

        // Wins fill in the hero slots, except in alliance instances. An instance level with a
        // BossID above 0 plays win2 instead of win.
        if (leftWin)
        {
            if (Battle3DState.CurrentBattleType != EBattle3DType.eAllianceInstance)
            {
                InitHeroPic();
            }
                
            if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance && Battle3DState.CurrInstanceLevelConfig.BossID > 0)
            {
                App.SoundMgr.Play(AudioResources.win2, false, false, 1);
            }
            else
            {
                App.SoundMgr.Play(AudioResources.win, false, false, 1);
            }
        }
        else
        {
            App.SoundMgr.Play(AudioResources.lose, false, false, 1);
        }

        // Each battle type picks a PVP header (ShowPVP) or the plain win/lose art
        // (ShowNormalWinLose), its reward timer, and the delays of the button slides. Types not
        // listed fall to the default case.
        switch (Battle3DState.CurrentBattleType)
        {
            // Robbing a slave: PVP header, no reward-panel timer, and the fight-again button stays
            // hidden. The buttons slide in at 1.4 and 1.45 s.
            case EBattle3DType.eRobSlave:
                ShowPVP(leftWin);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = upperDeadWarriorPos;
                    RewardObject.transform.localPosition = rewardItemsPos;
                }
                FightAgainButton.SetActive(false);

                // A local-space iTween move to the rest position, lasting 0.5 s and starting after
                // 1.4 s, with expo easing.
                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.4f, "easetype", iTween.EaseType.easeInOutExpo));

                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.45f, "easetype", iTween.EaseType.easeInOutExpo));

                break;
            case EBattle3DType.eRescueSlave:
                ShowPVP(leftWin);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = upperDeadWarriorPos;
                    RewardObject.transform.localPosition = rewardItemsPos;
                }
                FightAgainButton.SetActive(false);

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.4f, "easetype", iTween.EaseType.easeInOutExpo));

                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.45f, "easetype", iTween.EaseType.easeInOutExpo));
                break;
            // Chicken run: the reward panel shows after 1.5 s and the buttons slide in at 1.9 and
            // 1.95 s, after it.
            case EBattle3DType.eChickRunFight:
                ShowPVP(leftWin);
                if (enablePosControl)
                {
                    RewardObject.transform.localPosition = deadWarriorsPos;
                }
                Invoke("ShowRewardObjects", 1.5f);
                InvokingQueue.Enqueue("ShowRewardObjects");

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));

                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));
                break;
            case EBattle3DType.eArena:
                ShowPVP(leftWin);
                if (enablePosControl)
                {
                    RewardObject.transform.localPosition = deadWarriorsPos;
                }
                Invoke("ShowRewardObjects", 1.5f);
                InvokingQueue.Enqueue("ShowRewardObjects");

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));
                break;
			case EBattle3DType.eLoot:
				ShowPVP(leftWin);
                Invoke("ShowRewardObjects", 1.5f);
                InvokingQueue.Enqueue("ShowRewardObjects");

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));
                if (enablePosControl)
				{
					RewardObject.transform.localPosition = deadWarriorsPos;
				}
				// Retrying a loot is offered only on a win and only when no reward is an artifact
				// fragment. The reward triples are scanned by their gid entries.
				if (leftWin && Battle3DState.PVPArenaMailId == -1) //邮件战斗也不能再次掠夺
				{
					bool hasItem = false;
					for (int i = 0; i < BattleResultFrame.rewards.Count; i += 3)
					{
						int Gid = BattleResultFrame.rewards[i];
						if (DataSysUser.IsArtifactFragment(Gid))
						{
							hasItem = true;
							break;
						}
					}
					if (!hasItem)
					{
						FightAgainButton.SetActive(true);
						FightAgainButton.transform.localPosition = fightAgainPos + Vector3.left * buttonAniOffset;
						iTween.MoveTo(FightAgainButton, iTween.Hash("position", fightAgainPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
					}
				}
				break;
            case EBattle3DType.eAllianceBattle:
                ShowPVP(leftWin);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = upperDeadWarriorPos;
                    RewardObject.transform.localPosition = rewardItemsPos;

                }
                Invoke("ShowRewardObjects", 1.5f);
                InvokingQueue.Enqueue("ShowRewardObjects");
                FightAgainButton.SetActive(false);

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));

                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));

                break;
            // A non-boss win shows the stars and adds 0.5 s to every later delay. For example, the
            // rewards then appear at 1.5 s and the quit button slides at 1.95 s. A boss win shows
            // WinText and WinObject directly, and leaves the fight-again button hidden and
            // PlayPlayBack off-screen.
            case EBattle3DType.eInstance:
                float delay = 0;
                if (leftWin)
                {
                    if (Battle3DState.CurrInstanceLevelConfig.SoldierType == (int)ESoldierType.BOSS)
                    {
                        WinText.SetActive(true);
                        WinObject.SetActive(true);
                    }
                    else
                    {
                        ShowInstanceStars();
                        delay = 0.5f;
                    }
                }

                // The reward timer is queued only after the hero-button timer, so taps bring the
                // hero buttons forward first.
                Invoke("ShowRewardObjects", 1 + delay);
                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.45f + delay, "easetype", iTween.EaseType.easeInOutExpo));
                if (!(Battle3DState.CurrInstanceLevelConfig.SoldierType == (int)ESoldierType.BOSS && leftWin))
                {
                    // Outside a boss win, the wave text is cleared through BattleMainFrame, the
                    // plain win/lose art is shown, and fight-again and playback slide in.
                    BattleMainFrame.Instance.CallWapperFunction("SetSequenceWaveText", string.Empty);
                    ShowNormalWinLose(leftWin);
                    FightAgainButton.SetActive(true);

                    FightAgainButton.transform.localPosition = fightAgainPos + Vector3.left * buttonAniOffset;
                    iTween.MoveTo(FightAgainButton, iTween.Hash("position", fightAgainPos, "islocal", true, "time", 0.500f, "delay", 1.45f + delay, "easetype", iTween.EaseType.easeInOutExpo));
                    iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.4f + delay, "easetype", iTween.EaseType.easeInOutExpo));
                }

                // Not queued, so taps do not bring the random event check forward.
                Invoke("CheckRandomEvent", 1.95f);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = deadWarriorsPos;
                    RewardObject.transform.localPosition = rewardItemsPos;
                }

                InvokingQueue.Enqueue("ShowRewardObjects");

                // The next-level button appears only on a win, when next-level data exists, the
                // user meets the level's MinUserLevel, and the adventure data does not list the
                // level as locked. Its tween calls AllFinish on this object when it completes.
                if (DataSysPlayBackData.NextLevelData != null)
                {
                    InstanceLevelConfig nextLevelConfig = DataSysPlayBackData.NextLevelData.config;

                    DataSysUser userInfo = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                    bool levelCannotPlay = userInfo.ViewUser.level < nextLevelConfig.MinUserLevel;

                    DataSysAdventure adventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
                    if (leftWin && nextLevelConfig != null && !levelCannotPlay && !adventure.IsLevelLocked(nextLevelConfig.LevelID))
                    {
                        FightNextButton.SetActive(true);

                        FightNextButton.transform.localPosition = fightNextPos + Vector3.right * buttonAniOffset;
                        iTween.MoveTo(FightNextButton, iTween.Hash("position", fightNextPos, "islocal", true, "time", 0.500f, "delay", 1.45f + delay, "easetype", iTween.EaseType.easeInOutExpo, "oncomplete", "AllFinish", "oncompletetarget", this.gameObject));

                    }
                }

                break;
            // Raid instance: a loss caused by a broken battle constraint replaces the normal
            // section with the list of constraints. Fight-again is offered whatever the result.
            case EBattle3DType.eRaidInstance:
                if (leftWin)
                {
                }
                else
                {
                    Battle3DState gameState = App.Game.GameStateMgr.ActiveState as Battle3DState;

                    if (gameState != null)
                    {
                        LBE.BattleManager battle = gameState.GetBattleManager();

                        if (battle.FailedByConstrain)
                        {
                            baseType.ConditionGroup.SetActive(true);
                            baseType.NonConditionGroup.SetActive(false);
                            baseType.ConditionLabel.text = string.Empty;

                            LBE.BattleConstrains cons = gameState.GetConstrains();

                            if (cons != null)
                            {
                                foreach (LBE.BattleConstrain constrain in cons.Constrans)
                                {
                                    string desc = EliteInstanceInfoFrameWrapper.GetConstrainDesc(constrain);

                                    // Each constraint description goes on its own line, so the
                                    // text ends with a newline.
                                    baseType.ConditionLabel.text += desc + "\n";
                                }
                            }
                        }
                    }
                }

                Invoke("ShowRewardObjects", 1.5f);

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));
                ShowNormalWinLose(leftWin);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = deadWarriorsPos;
                    RewardObject.transform.localPosition = rewardItemsPos;
                }
                InvokingQueue.Enqueue("ShowRewardObjects");
                FightAgainButton.SetActive(true);

                FightAgainButton.transform.localPosition = fightAgainPos + Vector3.left * buttonAniOffset;
                iTween.MoveTo(FightAgainButton, iTween.Hash("position", fightAgainPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
                break;
            // Elite instance: wins show the three-star pop-in from ShowExpandStars. The rest
            // follows the raid layout.
            case EBattle3DType.eEliteInstance:
                if (leftWin)
                {
                    ShowExpandStars();
                }

                Invoke("ShowRewardObjects", 1.5f);

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));
                ShowNormalWinLose(leftWin);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = deadWarriorsPos;
                    RewardObject.transform.localPosition = rewardItemsPos;
                }
                InvokingQueue.Enqueue("ShowRewardObjects");
                FightAgainButton.SetActive(true);

                FightAgainButton.transform.localPosition = fightAgainPos + Vector3.left * buttonAniOffset;
                iTween.MoveTo(FightAgainButton, iTween.Hash("position", fightAgainPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));

                break;
            // Crusade: PVP header only, with no reward timer or queue entry, and the buttons slide
            // in at 1.4 and 1.45 s.
            case EBattle3DType.eCrusade:
                ShowPVP(leftWin);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = deadWarriorsPos;
                }

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.4f, "easetype", iTween.EaseType.easeInOutExpo));

                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.45f, "easetype", iTween.EaseType.easeInOutExpo));
                break;
            // Expand battle: plain win/lose art with the default reward and button timing.
            case EBattle3DType.eExpand:
                if (leftWin)
                {

                }

                Invoke("ShowRewardObjects", 1.5f);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = deadWarriorsPos;
                    RewardObject.transform.localPosition = rewardItemsPos;
                }
                InvokingQueue.Enqueue("ShowRewardObjects");

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));
                ShowNormalWinLose(leftWin);
                break;
            // Alliance instance progress is stored in hundredths of a percent, with 10000 for a
            // full 100%. For example, 2500 before and 3725 after shows "+12.25%", and the bars get
            // 0.3725 and 0.25. A gain of exactly 10000 is written as "+100%".
            case EBattle3DType.eAllianceInstance:
                DataSysAlliance allianceData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;

                int diff = allianceData.AllianceInstanceProgressAfter - allianceData.AllianceInstanceProgressBefore;

                if (diff == 10000)
                {
                    AllInsProgress.text = "+100%";
                }
                else
                {
                    AllInsProgress.text = "+" + (((allianceData.AllianceInstanceProgressAfter - allianceData.AllianceInstanceProgressBefore) / 100.0f).ToString("0.00")) + "%";
                }
                AllInsProgressBar.SetProgress(allianceData.AllianceInstanceProgressAfter / 10000.0f);
                AllInsProgressBarPre.SetProgress(allianceData.AllianceInstanceProgressBefore / 10000.0f);
                AllInsDamage.text = allianceData.AllianceInstanceTotalDamage.ToString();
                AllInsGold.text = allianceData.AllianceInstanceGold.ToString();

                AllianceInstanceRoot.SetActive(true);

                Invoke("ShowRewardObjects", 1f);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = deadWarriorsPos;
                    RewardObject.transform.localPosition = rewardItemsPos;
                }
                InvokingQueue.Enqueue("ShowRewardObjects");

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.4f, "easetype", iTween.EaseType.easeInOutExpo));

                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.45f, "easetype", iTween.EaseType.easeInOutExpo));
                break;
            // Abyss: wins show the instance stars, and a new record shows the record banner with
            // text for record types 1 or 2.
            case EBattle3DType.eAbyss:
                if (leftWin)
                {
                    ShowInstanceStars();
                }
                
            AbyssNewRecord.SetActive(BattleResultFrame.newRecordType > 0);
                if (BattleResultFrame.newRecordType == 1)
                {
                    AbyssNewRecordText.text = MultilanguageMgr.GetMutiText("text_1898");
                }
                else if (BattleResultFrame.newRecordType == 2)
                {
                    AbyssNewRecordText.text = MultilanguageMgr.GetMutiText("text_1899");
                }

                Invoke("ShowRewardObjects", 1f);
                InvokingQueue.Enqueue("ShowRewardObjects");

                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = deadWarriorsPos;
                    RewardObject.transform.localPosition = rewardItemsPos;
                }

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.4f, "easetype", iTween.EaseType.easeInOutExpo));

                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.45f, "easetype", iTween.EaseType.easeInOutExpo));
                break;
            // Random attack: PVP header with the reward panel after 1.5 s.
            case EBattle3DType.eRandomAttack:
                ShowPVP(leftWin);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = deadWarriorsPos;
                }
                Invoke("ShowRewardObjects", 1.5f);
                InvokingQueue.Enqueue("ShowRewardObjects");

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));

                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));

                break;
            // Cross arena: same timing as the arena case.
            case EBattle3DType.eCrossArena:
                ShowPVP(leftWin);
                if (enablePosControl)
                {
                    RewardObject.transform.localPosition = deadWarriorsPos;
                }
                Invoke("ShowRewardObjects", 1.5f);
                InvokingQueue.Enqueue("ShowRewardObjects");

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));
                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));
                break;
            // Every other type, including battle reports: plain win/lose art, with the reward
            // panel after 1.5 s and the buttons at 1.9 and 1.95 s.
            default:
                Invoke("ShowRewardObjects", 1.5f);
                if (enablePosControl)
                {
                    DeadWarriorObject.transform.localPosition = deadWarriorsPos;
                    RewardObject.transform.localPosition = rewardItemsPos;
                }
                InvokingQueue.Enqueue("ShowRewardObjects");

                iTween.MoveTo(PlayPlayBack, iTween.Hash("position", playplaybackButtonPos, "islocal", true, "time", 0.500f, "delay", 1.9f, "easetype", iTween.EaseType.easeInOutExpo));

                iTween.MoveTo(QuitUI, iTween.Hash("position", quitUIbuttonPos, "islocal", true, "time", 0.500f, "delay", 1.95f, "easetype", iTween.EaseType.easeInOutExpo));
                ShowNormalWinLose(leftWin);
                break;
        }

    }

    /// <summary>
    /// Runs from a timer 1.95 s into an instance result and asks the random event data system to
    /// check its highlighted event.
    /// </summary>
    void CheckRandomEvent()
    {
        DataSysRandomEvent randomEvent = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RANDOM_EVENT) as DataSysRandomEvent;

        randomEvent.CheckHightlightEvent();
    }

    void Destory()
    {
        CancelInvoke("CheckRandomEvent");
    }

    /// <summary>
    /// Places FightNextButton at its rest position. It is called by the button's tween when the
    /// tween completes, and by PopOneInvokingItem.
    /// </summary>
    void AllFinish()
    {
        FightNextButton.transform.localPosition = fightNextPos;
    }

    /// <summary>
    /// Makes the UIPanel rebuild its draw calls.
    /// </summary>
    void SetPanelDirty()
    {
        GetComponent<UIPanel>().SetDirty();
    }

    /// <summary>
    /// Shows the PVP header. The view-other-heroes button appears on a loss, except in alliance
    /// battles. Then the header is filled in by RefreshPvpUserInfo.
    /// </summary>
    void ShowPVP(bool leftWin)
    {
        if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceBattle)
        {
            ViewOtherHeroButton.SetActive(false);
        }
        else
        {
            ViewOtherHeroButton.SetActive(!leftWin); 
        }
        FightingCapacityRoot.SetActive(true);
        RefreshPvpUserInfo(leftWin);
    }

    /// <summary>
    /// Shows the plain win or lose art and bounces the text in with ScaleFrom. Wins on levels where
    /// IsCurrentInstanceRequiresWingsResult is true use SupperWinObject in place of the normal win
    /// art and light.
    /// </summary>
    void ShowNormalWinLose(bool leftWin)
    {
        if (leftWin)
        {
            FailObject.SetActive(false);
            if (IsCurrentInstanceRequiresWingsResult())
            {
                WinObject.SetActive(false);
                WinText.SetActive(false);
                SupperWinObject.SetActive(true);
                LightObject.SetActive(false);
            }
            else
            {
                WinObject.SetActive(true);
                WinText.SetActive(true);
                SupperWinObject.SetActive(false);
                LightObject.SetActive(true);
                StarRoot.SetActive(false);
            }
            iTween.ScaleFrom(WinTextObject, iTween.Hash("x", scaleSize, "y", scaleSize, "z", 1f, "time", scaleTime, "easetype", iTween.EaseType.easeOutBounce));
            iTween.ScaleFrom(WinFlagObject, iTween.Hash("x", scaleSize, "y", scaleSize, "z", 1f, "time", scaleTime, "easetype", iTween.EaseType.easeOutBounce));
        }
        else
        {
            // Battle reports show no fail art on a loss. Every other type shows it.
            FailObject.SetActive(!(EBattle3DType.eBattleReport == Battle3DState.CurrentBattleType ));
            WinObject.SetActive(false);
            WinText.SetActive(false);
            SupperWinObject.SetActive(false);
            iTween.ScaleFrom(LoseTextObject, iTween.Hash("x", scaleSize, "y", scaleSize, "z", 1f, "time", scaleTime, "easetype", iTween.EaseType.easeOutBounce));
        }
    }
   
    /// <summary>
    /// Shows the three empty star slots and hides the filled stars. InitExpandStars fills them
    /// after starShowDelay.
    /// </summary>
    void ShowExpandStars()
    {

        StarRootNew.SetActive(true);

        UnlockStarsNew[0].SetActive(true);
        UnlockStarsNew[1].SetActive(true);
        UnlockStarsNew[2].SetActive(true);

        StarsNew[0].SetActive(false);
        StarsNew[1].SetActive(false);
        StarsNew[2].SetActive(false);

        Invoke("InitExpandStars", starShowDelay);
    }

    /// <summary>
    /// Fills all three stars. Each starts at zero scale, then fades from alpha 0 to 1 and shrinks
    /// from 7x to 1x over 0.2 s, with delays of 0.2, 0.4 and 0.6 s so they land one after another.
    /// </summary>
    void InitExpandStars()
    {

        StarRootNew.SetActive(true);

        for (int i = 0; i < 3; i++)
        {
            if (i < 3)
            {
                StarsNew[i].SetActive(true);
                StarsNew[i].transform.localScale = Vector3.zero;
                TweenAlpha alp = StarsNew[i].AddComponent<TweenAlpha>();
                alp.from = 0;
                alp.to = 1;
                alp.duration = 0.2f;
                alp.delay = 0.2f + (i * 0.2f);
                TweenScale scl = StarsNew[i].AddComponent<TweenScale>();
                scl.from = Vector3.one * 7;
                scl.to = Vector3.one;
                scl.duration = 0.2f;
                scl.delay = 0.2f + (i * 0.2f);
            }
        }
    }

    /// <summary>
    /// True only for instance battles whose level is not a normal level, or whose type is
    /// CHOOSE_1_2 or TOM_JERRY. It selects StarRoot over StarRootNew and SupperWinObject over the
    /// normal win art.
    /// </summary>
    bool IsCurrentInstanceRequiresWingsResult()    //猫和老鼠，二选一，Boss关，或者勇士挑战
    {
        return (EBattle3DType.eInstance == Battle3DState.CurrentBattleType &&
               (
               !Battle3DState.CurrInstanceLevelConfig.IsNormalLevel ||
               config.PBInstanceItemConf.PBInstanceType.CHOOSE_1_2 == Battle3DState.CurrInstanceLevelConfig.Type ||
               config.PBInstanceItemConf.PBInstanceType.TOM_JERRY == Battle3DState.CurrInstanceLevelConfig.Type)
               );
    }
    /// <summary>
    /// Picks the star set for the level type, shows the empty slots and hides the filled stars,
    /// then starts InitStars after starShowDelay. With starCount set to 3, the final branch runs
    /// and all three empty slots are shown.
    /// </summary>
    void ShowInstanceStars()
    {
        int starCount = 3;
        int startOffset = 0;

        GameObject currentStarRoot;
        GameObject[] currentUnlockStars;
        GameObject[] currentStars;
        if (IsCurrentInstanceRequiresWingsResult())
        {
            currentStarRoot = StarRoot;
            currentUnlockStars = UnlockStars;
            currentStars = Stars;
        }
        else
        {
            currentStarRoot = StarRootNew;
            currentUnlockStars = UnlockStarsNew;
            currentStars = StarsNew;
        }

        if (starCount == 1)
        {
            currentUnlockStars[0].SetActive(true);
            currentUnlockStars[1].SetActive(false);
            currentUnlockStars[2].SetActive(false);
        }
        else if (starCount == 2)
        {
            currentUnlockStars[0].SetActive(false);
            currentUnlockStars[1].SetActive(true);
            currentUnlockStars[2].SetActive(true);
            startOffset = 1;
        }
        else
        {
            currentUnlockStars[0].SetActive(true);
            currentUnlockStars[1].SetActive(true);
            currentUnlockStars[2].SetActive(true);
        }

        currentStars[0].SetActive(false);
        currentStars[1].SetActive(false);
        currentStars[2].SetActive(false);

        Invoke("InitStars", starShowDelay);
    }

    /// <summary>
    /// For levels where IsCurrentInstanceRequiresWingsResult is false, hides both star roots and
    /// returns, so the empty slots from ShowInstanceStars disappear after the delay. Otherwise it
    /// pops in BattleResultFrame.starNum filled stars from index 0. For example, with starNum 2,
    /// stars 0 and 1 appear at 0.2 and 0.4 s, and star 2 stays hidden.
    /// </summary>
    void InitStars()
    {
        int starCount = 3;
        int startOffset = 0;

        GameObject currentStarRoot;
        GameObject[] currentStars;
        if (IsCurrentInstanceRequiresWingsResult())
        {
            currentStarRoot = StarRoot;
            currentStars = Stars;
        }
        else
        {
            StarRootNew.SetActive(false);
            StarRoot.SetActive(false);//不能删除，因为这个component要被使用
            return;
        }

        if (starCount == 2)
        {
            startOffset = 1;
        }

        currentStarRoot.SetActive(true);

        for (int i = startOffset; i < 3; i++)
        {
            if (i < BattleResultFrame.starNum + startOffset)
            {
                currentStars[i].SetActive(true);
                currentStars[i].transform.localScale = Vector3.zero;
                TweenAlpha alp = currentStars[i].AddComponent<TweenAlpha>();
                alp.from = 0;
                alp.to = 1;
                alp.duration = 0.2f;
                alp.delay = 0.2f + (i * 0.2f);
                TweenScale scl = currentStars[i].AddComponent<TweenScale>();
                scl.from = Vector3.one * 7;
                scl.to = Vector3.one;
                scl.duration = 0.2f;
                scl.delay = 0.2f + (i * 0.2f);
            }
        }
    }

    void AddMyDeadWarriorItem(BattleResultInfo info)
    {

    }

    void AddEnemyDeadWarriorItem(BattleResultInfo info)
    {

    }

    /// <summary>
    /// Adds one reward entry under RewardItemGrid, cloned from the RewardItem template.
    /// </summary>
    void AddRewardItem(BattleResultInfo info)
    {
        AddResultItem(info, RewardItemGrid, RewardItem);
    }

    /// <summary>
    /// Clones the template, parents the clone under the grid, resets its local position and scale
    /// (assigning transform.parent keeps the world transform), and initialises it through its
    /// BattleResultItem, which the template must carry. A UIGrid on the grid is asked to reposition
    /// its children.
    /// </summary>
    GameObject AddResultItem(BattleResultInfo info, GameObject grid, GameObject cloneItem)
    {
        GameObject go = Instantiate(cloneItem);

        go.SetActive(true);
        go.transform.parent = grid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        go.GetComponent<BattleResultItem>().InitResultInfo(info);

        UIGrid itemGrid = grid.GetComponent<UIGrid>();
        if(null != itemGrid)
        {
            itemGrid.repositionNow = true;
        }

        return go;
    }

    /// <summary>
    /// The playback of the battle just shown. ClearAll sets it, and InitiateUI and ViewOtherHero
    /// read its army data.
    /// </summary>
    PlaybackData resultPlayback;

    /// <summary>
    /// Stores the playback for later use, then empties the dead-warrior and reward grids.
    /// </summary>
    void ClearAll(PlaybackData resultPlayback)
    {
        this.resultPlayback = resultPlayback;

        ClearGrid(MyDeadWarriorsGrid);
        ClearGrid(EnemyDeadWarriorsGrid);
        ClearGrid(RewardItemGrid);
    }

    /// <summary>
    /// Destroys the grid's cloned children and resets the parent scroll view. A grid whose
    /// grandparent is inactive is skipped, and the grid needs both a parent and a grandparent.
    /// </summary>
    void ClearGrid(GameObject Grid)
    {
        if (!Grid.transform.parent.parent.gameObject.activeSelf)
        {
            return;
        }

        // GetComponentsInChildren without includeInactive returns the grid itself and its active
        // descendants, so inactive children are neither collected nor destroyed.
        Transform[] trsArray = Grid.GetComponentsInChildren<Transform>();
        foreach (Transform item in trsArray)
        {
            if(item.gameObject == Grid ||
                item.gameObject == MyDeadItem ||
                item.gameObject == EnemyDeadItem ||
                item.gameObject == RewardItem)
            {
                continue;
            }
            // Destroy takes effect at the end of the frame. Deactivating first removes the object
            // from view at once.
            item.gameObject.SetActive(false);
            Destroy(item.gameObject);
        }

        UIScrollView scrollView = Grid.transform.parent.GetComponent<UIScrollView>();
        if (null != scrollView)
        {
            scrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Fills the five hero slots. It clears them, collects the hero ids for the battle, then for
    /// each found hero sets the icon, quality frames, star sprite, level label and an optional
    /// level-up popup, and sets the experience bar and the experience added by this battle type.
    /// </summary>
    void InitHeroPic()
    {
        HeroPic[0].SetActive(false);
        HeroPic[1].SetActive(false);
        HeroPic[2].SetActive(false);
        HeroPic[3].SetActive(false);
        HeroPic[4].SetActive(false);
        HeroLevelSprite[0].SetActive(false);
        HeroLevelSprite[1].SetActive(false);
        HeroLevelSprite[2].SetActive(false);
        HeroLevelSprite[3].SetActive(false);
        HeroLevelSprite[4].SetActive(false);

        HeroExpTitle[0].SetActive(true);
        HeroExpTitle[1].SetActive(true);
        HeroExpTitle[2].SetActive(true);
        HeroExpTitle[3].SetActive(true);
        HeroExpTitle[4].SetActive(true);
        HeroExpFullLabel[0].SetActive(false);
        HeroExpFullLabel[1].SetActive(false);
        HeroExpFullLabel[2].SetActive(false);
        HeroExpFullLabel[3].SetActive(false);
        HeroExpFullLabel[4].SetActive(false);
        HeroExpLabel[0].GetComponent<UILabel>().text = string.Empty;
        HeroExpLabel[1].GetComponent<UILabel>().text = string.Empty;
        HeroExpLabel[2].GetComponent<UILabel>().text = string.Empty;
        HeroExpLabel[3].GetComponent<UILabel>().text = string.Empty;
        HeroExpLabel[4].GetComponent<UILabel>().text = string.Empty;

        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        DataSysWarrior warriorData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

        List<long> carriedHeros;
        if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
        {
            carriedHeros = new List<long>();
            // fightHeros is a flat list with four entries per hero, the first being the hero id.
            // For example, eight entries give ids at indexes 0 and 4.
            for (int i = 0; i < DataSysPlayBackData.fightHeros.Count; i += 4)
            {
                carriedHeros.Add(DataSysPlayBackData.fightHeros[i]);
            }
        }
        else
        {
            carriedHeros = BattleResultFrame.carriedHeros;
        }

        // At most five heroes are shown; slots beyond the list stay hidden. A hero that GetHero
        // does not find also leaves its slot hidden.
        for (int i = 0; i < carriedHeros.Count && i < 5; i++)
        {
            view.PBViewHero hero = warriorData.GetHero(carriedHeros[i]);
            config.PBWarriorItemConf heroConf = hero != null ? App.Game.ConfigureMgr.GetWarriorConf(hero.gid) : null;
            if (hero != null)
            {
                HeroPic[i].SetActive(true);
                HeroPic[i].GetComponent<UISprite>().spriteName = heroConf.icon;

                // A hero in heroLevelUps gets a popup. The label rises from y -48 to 58 over 1.5 s
                // while the label and its first child fade from 1 to 0 between 0.5 and 1.0 s. Both
                // objects need a UILabel.
                if (BattleResultFrame.heroLevelUps.Contains(hero.id))
                {
                    HeroLevelSprite[i].transform.localPosition = Vector3.down * 48;
                

                    TweenPosition ts = HeroLevelSprite[i].AddComponent<TweenPosition>();
                    ts.from = Vector3.down * 48;
                    ts.to = Vector3.up * 58;
                    ts.duration = 1.5f;
                    HeroLevelSprite[i].GetComponent<UILabel>().alpha = 1.0f;
                    TweenAlpha to = HeroLevelSprite[i].AddComponent<TweenAlpha>();
                    to.delay = 0.5f;
                    to.from = 1;
                    to.to = 0;
                    to.duration = 0.5f;
                    HeroLevelSprite[i].transform.GetChild(0).gameObject.GetComponent<UILabel>().alpha = 1.0f;
                    to = HeroLevelSprite[i].transform.GetChild(0).gameObject.AddComponent<TweenAlpha>();
                    to.delay = 0.5f;
                    to.from = 1;
                    to.to = 0;
                    to.duration = 0.5f;
                    HeroLevelSprite[i].SetActive(true);
                }

                // The label shows hero.level + 1, so a stored level of 9 reads "Lv.10".
                HeroLevelLabel[i].GetComponent<UILabel>().text = "Lv." + (hero.level + 1).ToString();
             

                // The experience span for the level is the difference between the level configs
                // for hero.level and hero.level - 1, scaled by the hero's expFactor. It falls back
                // to the hero.level value alone when there is no config for hero.level - 1. For
                // example, 300 and 200 with a factor of 1.5 gives 150, and an xp of 60 gives a
                // progress of 0.4.
                config.PBHeroLevelConf nextLevelConf = App.Game.ConfigureMgr.GetHeroLevelConf(hero.level);
                config.PBHeroLevelConf currentLevelConf = App.Game.ConfigureMgr.GetHeroLevelConf(hero.level - 1);
                
                float nextExpValue = currentLevelConf == null
                   ? nextLevelConf.xp * heroConf.expFactor
                   : (nextLevelConf.xp - currentLevelConf.xp) * heroConf.expFactor;
                float progress = hero.xp / nextExpValue;
                float addedExp = 0;
                float heroPreExp = 0;
                bool IsPreExpFull = false;

                //刷新宝箱界面单个英雄经验条,如果玩家已达最高等级
                if (user.ViewUser.userInfo.level == hero.level && hero.xp == nextExpValue)
                {
                    // This check uses exact equality between the stored xp and the computed span.
                    IsPreExpFull = true;
                }

                //刷新宝箱界面单个英雄经验条,英雄进阶
                HeroQulitySprite[i].spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(hero.upgrade);
                HeroQulitySpriteBack[i].spriteName = UIUtils.GetSpriteBackgroundNameByHeroGrade(hero.upgrade);
                HeroDecoration[i].spriteName = UIUtils.GetFrameDecorationByHeroGrade(hero.upgrade);
                HeroStarSprite[i].spriteName = UIUtils.GetStarSpriteByHeroStar(hero.star);

                //刷新宝箱界面单个英雄经验条 不再打印+NN今日为满经验时的求添加经验值
                UILabel lb = HeroExpLabel[i].GetComponent<UILabel>();
                // A full bar shows the full label instead of a gain. Otherwise each battle type
                // sets the experience it grants. Types that grant none hide both the experience
                // title and the full label.
                if (progress >= 1.0f)
                {
                    lb.text = string.Empty;
                    HeroExpFullLabel[i].SetActive(true);
                    HeroExpTitle[i].SetActive(false);
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
                {
                    addedExp = Battle3DState.CurrInstanceLevelConfig.HeroExp;
                    lb.text = (addedExp).ToString();
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceInstance)
                {
                    addedExp = 0;
                    lb.text = string.Empty;
                    HeroExpTitle[i].SetActive(false);
                    HeroExpFullLabel[i].SetActive(false);
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eRaidInstance)
                {
                    addedExp = Battle3DState.CurrRaidInstanceLevelConfig.HeroExp;
                    lb.text = (addedExp).ToString();
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eEliteInstance)
                {
                    addedExp =  Battle3DState.CurrEliteInstanceConfig.HeroExp;
                    lb.text = (addedExp).ToString();
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eExpand)
                {
                    // Uses the enlarge config for the next city level at the current progress, and
                    // falls back to the current city level when that lookup returns null.
                    config.PBEnlargeInstanceConf extendConf = LittleEmpire2.App.Game.ConfigureMgr.GetEnlargeInstanceConf(user.ViewUser.cityLevel + 1, user.ViewUser.enlargeProgress);
                    if (extendConf != null)
                    {
                        addedExp = extendConf.heroExp;
                    }
                    else
                    {
                        extendConf = LittleEmpire2.App.Game.ConfigureMgr.GetEnlargeInstanceConf(user.ViewUser.cityLevel, user.ViewUser.enlargeProgress);
                        addedExp = extendConf.heroExp;
                    }
                    lb.text = (addedExp).ToString();
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eArena)
                {
                    addedExp = App.Game.ConfigureMgr.Cfg.globalConf.arenaPVPHeroXp;
                    lb.text = (addedExp).ToString();
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eChickRunFight)//鸡飞蛋打
                {
                    addedExp = 0;
                    lb.text = string.Empty;
                    HeroExpTitle[i].SetActive(false);
                    HeroExpFullLabel[i].SetActive(false);
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eRobSlave)
                {
                    addedExp = 0;
                    lb.text = string.Empty;
                    HeroExpTitle[i].SetActive(false);
                    HeroExpFullLabel[i].SetActive(false);
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eRescueSlave)
                {
                    addedExp = 0;
                    lb.text = string.Empty;
                    HeroExpTitle[i].SetActive(false);
                    HeroExpFullLabel[i].SetActive(false);
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eLoot)
                {
                    // 掠夺跟竞技场一样
                    addedExp = App.Game.ConfigureMgr.Cfg.globalConf.arenaPVPHeroXp;
                    lb.text = (addedExp).ToString();
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceBattle)
                {
                    //联盟战 暂时写死
                    addedExp = App.Game.ConfigureMgr.Cfg.globalConf.arenaPVPHeroXp;
                    lb.text = (addedExp).ToString();
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)//横扫
                {
                    addedExp = 0;
                    lb.text = string.Empty;
                    HeroExpTitle[i].SetActive(false);
                    HeroExpFullLabel[i].SetActive(false);
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eRandomAttack)//随机事件战
                {
                    addedExp = 0;
                    lb.text = string.Empty;
                    HeroExpTitle[i].SetActive(false);
                    HeroExpFullLabel[i].SetActive(false);
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eAbyss)
                {
                    addedExp = 0;
                    lb.text = string.Empty;
                    HeroExpTitle[i].SetActive(false);
                    HeroExpFullLabel[i].SetActive(false);
                }
                else if (Battle3DState.CurrentBattleType == EBattle3DType.eCrossArena)
                {
                    addedExp = 0;
                    lb.text = string.Empty;
                    HeroExpTitle[i].SetActive(false);
                    HeroExpFullLabel[i].SetActive(false);
                }


                // 刷新宝箱界面单个英雄经验条，不论哪种类型，都显示最终经验值且不再跳动
                heroPreExp = hero.xp - addedExp;
                // The bar animates from the experience before the battle to the current one, with
                // the earlier value clamped at zero. For example, an xp of 60 with 40 gained over
                // a span of 150 animates from 0.133 to 0.4; with 100 gained it starts at 0.
                if (heroPreExp < 0)
                {
                    heroPreExp = 0;
                }
                if (IsPreExpFull)
                {
                    HeroExpBar[i].GetComponent<ProgressBarView>().SetProgress(1);
                    lb.text = string.Empty;
                    HeroExpFullLabel[i].SetActive(true);
                    HeroExpTitle[i].SetActive(false);
                }
                else
                {
                    // A hero flagged as full by the earlier check instead gets a bar set straight
                    // to 1, with the full label.
                    HeroExpBar[i].GetComponent<ProgressBarView>().SetProgressWithAnimation(heroPreExp / nextExpValue, progress);
                }
                // Kept so PopOneInvokingItem can jump this bar straight to its end value.
                heroExpProgress[i] = progress;
                if(addedExp > 0)
                {
                    // Each hero that gains experience schedules its own sound, so several heroes
                    // lead to several calls 1.1 s in.
                    Invoke("PlayExpSound", 1.1f);
                }
            }
        }

        // Clearing the set means each level-up popup appears once per result.
        BattleResultFrame.heroLevelUps.Clear();
    }

    void PlayExpSound()
    {
        App.SoundMgr.Play("exp", false, 1, false);
    }

    /// <summary>
    /// Shows the opponent's heroes: HeroToBattleFrame is loaded with the right-side army from
    /// resultPlayback, flagged as another player's heroes, and activated.
    /// </summary>
    public void ViewOtherHero()
    {
        HeroToBattleFrame.Instance.InitOtherDatasWithArmyData(resultPlayback.rightArmyData, resultPlayback.versionId);
        HeroToBattleFrame.Instance.ViewOthersHeros = true;

        App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroToBattleFrame);
    }

    /// <summary>
    /// 打开装备界面
    /// 如果有英雄参与就返回选择英雄，否则就默认返回选择英雄界面
    /// </summary>
    public void OpenEquip()
    {
        // Leaving through here returns to the main city and restores HeroToBattleFrame there.
        // NeedShowBattleRet is cleared and the result frame is closed by message.
        // OpenHeroExpItemUse and OpenGemInlay follow the same steps.
        Battle3DState.ChangeBattleQuitJumpType(EBattle3DQuitSceneJumpType.jumpToMainCity);

        App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
        App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
        BattleListFrame.Instance.NeedShowBattleRet = false;

        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    public void OpenHeroExpItemUse()
    {
        Battle3DState.ChangeBattleQuitJumpType(EBattle3DQuitSceneJumpType.jumpToMainCity);

        App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
        App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
        BattleListFrame.Instance.NeedShowBattleRet = false;

        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// Opens HeroInformationFrame on tab 2 for the first carried hero that has a skill able to
    /// level up, or the first carried hero if none has one. With no carried heroes it restores the
    /// hero list with no hero selected.
    /// </summary>
    public void OpenHeroEvolve()
    {
        Battle3DState.ChangeBattleQuitJumpType(EBattle3DQuitSceneJumpType.jumpToMainCity);

        if (BattleResultFrame.carriedHeros.Count > 0)
        {
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroInformationFrame);
            BattleListFrame.Instance.NeedShowBattleRet = false;
            HeroInformationFrame.CurTab = 2;
            DataSysWarrior warriorData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

            long heroId = BattleResultFrame.carriedHeros[0];

            foreach (long id in BattleResultFrame.carriedHeros)
            {
                if (GameLogicUtil.IsHeroHaveSkillCanLevelUp(id))
                {
                    heroId = id;
                    break;
                }
            }

            view.PBViewHero hero = warriorData.GetHero(heroId);


            HeroInformationFrame.HeroID = heroId;
            HeroInformationFrame.Hero = hero;
            HeroInformationFrame.ShowState = 1;
        }
        else // 如果表示为空 说明副本中没有上阵的英雄
        {
            //直接显示英雄界面
            HeroToBattleFrame.Instance.ViewOthersHeros = false;
            HeroToBattleFrame.CurHero = null;
            HeroToBattleFrame.Instance.CurHeroIndex = -1;
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
        }

        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// 前往[技能强化]
    /// </summary>
    public void OpenHeroSkill()
    {
        // Same flow as OpenHeroEvolve, but opens tab 1.
        Battle3DState.ChangeBattleQuitJumpType(EBattle3DQuitSceneJumpType.jumpToMainCity);

        if (BattleResultFrame.carriedHeros.Count > 0)
        {
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroInformationFrame);
            BattleListFrame.Instance.NeedShowBattleRet = false;
            HeroInformationFrame.CurTab = 1;//进阶属[技能强化]等级页
            DataSysWarrior warriorData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

            long heroId = BattleResultFrame.carriedHeros[0];

            foreach (long id in BattleResultFrame.carriedHeros)
            {
                if (GameLogicUtil.IsHeroHaveSkillCanLevelUp(id))
                {
                    heroId = id;
                    break;
                }
            }

            view.PBViewHero hero = warriorData.GetHero(heroId);


            HeroInformationFrame.HeroID = heroId;
            HeroInformationFrame.Hero = hero;
            HeroInformationFrame.ShowState = 1;
        }
        else // 如果表示为空 说明副本中没有上阵的英雄
        {
            //直接显示英雄界面
            HeroToBattleFrame.Instance.ViewOthersHeros = false;
            HeroToBattleFrame.CurHero = null;
            HeroToBattleFrame.Instance.CurHeroIndex = -1;
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
        }

        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// 使用装备界面跳转功能 跳转至能够进行强化或升级操作的界面
    /// </summary>
    public void OpenEquipUpgrade()
    {
        // Opens HeroInformationFrame on tab 0 for the first carried hero. In instance battles
        // HeroToBattleFrame is pushed beneath it on the restore stack.
        Battle3DState.ChangeBattleQuitJumpType(EBattle3DQuitSceneJumpType.jumpToMainCity);

        if (BattleResultFrame.carriedHeros.Count > 0)
        {
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
            {
                App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
            }
            App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroInformationFrame);

            BattleListFrame.Instance.NeedShowBattleRet = false;
            HeroInformationFrame.CurTab = 0;
            DataSysWarrior warriorData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

            long heroId = BattleResultFrame.carriedHeros[0];

            view.PBViewHero hero = warriorData.GetHero(heroId);


            HeroInformationFrame.HeroID = heroId;
            HeroInformationFrame.Hero = hero;
            HeroInformationFrame.ShowState = 1;
        }
        else // 如果表示为空 说明副本中没有上阵的英雄
        {
            //直接显示英雄界面
            HeroToBattleFrame.Instance.ViewOthersHeros = false;
            HeroToBattleFrame.CurHero = null;
            HeroToBattleFrame.Instance.CurHeroIndex = -1;
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
        }

        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// Restores HeroToBattleFrame with HeroInformationFrame above it, on tab 1 for the first
    /// carried hero.
    /// </summary>
    public void OpenEquipWear()
    {
        Battle3DState.ChangeBattleQuitJumpType(EBattle3DQuitSceneJumpType.jumpToMainCity);

        if (BattleResultFrame.carriedHeros.Count > 0)
        {
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
            App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroInformationFrame);

            BattleListFrame.Instance.NeedShowBattleRet = false;
            HeroInformationFrame.CurTab = 1;
            DataSysWarrior warriorData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

            long heroId = BattleResultFrame.carriedHeros[0];

            view.PBViewHero hero = warriorData.GetHero(heroId);


            HeroInformationFrame.HeroID = heroId;
            HeroInformationFrame.Hero = hero;
            HeroInformationFrame.ShowState = 1;
        }
        else // 如果表示为空 说明副本中没有上阵的英雄
        {
            //直接显示英雄界面
            HeroToBattleFrame.Instance.ViewOthersHeros = false;
            HeroToBattleFrame.CurHero = null;
            HeroToBattleFrame.Instance.CurHeroIndex = -1;
            App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
            App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
        }

        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    public void OpenGemInlay()
    {
        Battle3DState.ChangeBattleQuitJumpType(EBattle3DQuitSceneJumpType.jumpToMainCity);

        App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
        App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
        BattleListFrame.Instance.NeedShowBattleRet = false;

        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// 打开装备界面选中[掠夺装备]界面
    /// </summary>
    public void OpenWearArtifact()
    {
        // Below grabOpenLevel, a toast shows the required level, formatted into "text_424", and
        // nothing else happens.
        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (user.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel)
        {
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_424"), App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel), 0f);
            return;
        }
        Battle3DState.ChangeBattleQuitJumpType(EBattle3DQuitSceneJumpType.jumpToMainCity);
        App.Game.GUIFrameMgr.ClearFrameNeedRestoreStack();
        App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)GameFrameID.HeroToBattleFrame);
        
        BattleListFrame.Instance.NeedShowBattleRet = false;
        
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseBattleResultMsg"));
    }

    /// <summary>
    /// Only instance battles act here. The next level's data sets the sequence-battle flag (true
    /// when it has more than one sequence playback) and resets constraints. Then the play count and
    /// stamina are checked before the next battle starts and the result frame closes. The
    /// confirm-button check message is sent for every battle type.
    /// </summary>
    public void FightNextLevel()
    {
        if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
        {
            InstanceLevelConfig nextLevelConf = null;
            if (DataSysPlayBackData.NextLevelData != null)
            {
                nextLevelConf = DataSysPlayBackData.NextLevelData.config;
                Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
                battleState.SetIsSequencePve(DataSysPlayBackData.NextLevelData.SequencePlaybacks != null && DataSysPlayBackData.NextLevelData.SequencePlaybacks.Length > 1);
                battleState.ResetConstrains();
            }

            //判断挑战次数
            DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysAdventure adventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);

            // Running out of plays is checked before stamina, so a level with no plays left
            // reports that even when stamina is also short.
            if (adventure.GetLevelCount(nextLevelConf.LevelID) >= nextLevelConf.MaxPlayCount)
            {
                GameResourceUtil.OnInsufficientChallengeCount(nextLevelConf, Battle3DState.InstanceDifficulty);
            }
            //判断体力
            else if (User.ViewUser.stamina < nextLevelConf.StaminaCost)
            {
                GameResourceUtil.OnInsufficientStanima();
            }
            else
            {
                Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
                battleState.StartNextBattleTransition();
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleResultFrame);
            }
        }

        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CheckRegisterBattleConfirmButton"));
    }

    /// <summary>
    /// Restarts the same battle after the checks for its type. Loot needs enough power and sets the
    /// battle to skip automatically; instance, raid and elite battles check their play counts and
    /// then stamina. Other types only reach the confirm-button check at the end.
    /// </summary>
    public void FightAgain()
    {
        if (Battle3DState.CurrentBattleType == EBattle3DType.eLoot)
        {
            DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (User.ViewUser.power < App.Game.ConfigureMgr.Cfg.globalConf.grabCostPower)
            {
                UICommon.ShowBuyStaminaDlg(UICommon.BuyPowerValueGid);
                return;
            }
            Battle3DState.AutoSkipThisBattle = true;
            Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
            battleState.PrepareRestartBattle();
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleResultFrame);
        }
        else if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
        {
            //判断挑战次数
            DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysAdventure adventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);

            if (adventure.GetLevelCount(Battle3DState.CurrInstanceLevelConfig.LevelID) >= Battle3DState.CurrInstanceLevelConfig.MaxPlayCount)
            {
                GameResourceUtil.OnInsufficientChallengeCount(Battle3DState.CurrInstanceLevelConfig, Battle3DState.InstanceDifficulty);
            }
            //判断体力
            else if (User.ViewUser.stamina < Battle3DState.CurrInstanceLevelConfig.StaminaCost)
            {
                GameResourceUtil.OnInsufficientStanima();
            }
            else
            {
                Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
                battleState.PrepareRestartBattle();
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleResultFrame);
            }
        }
        else if (Battle3DState.CurrentBattleType == EBattle3DType.eRaidInstance)  // 如果是再打一次的话需要消耗一次挑战次数
        {
            //判断调教次数
            DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysEventAdventure adventure = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_EVENT_ADVENTURE) as DataSysEventAdventure;

            DataSysEventAdventure.Data raidData = adventure.GetData(Battle3DState.CurrRaidType); // 获得剧情副本数据
            EventInstanceConfig raidLevelConfig = App.Game.ConfigureMgr.EventInstanceConfMgr.GetConfig(Battle3DState.CurrRaidType, Battle3DState.CurrRaidBelongType); // 获得看片配置文件 并且获得剧情副本当地信息

            // Raid plays are counted per raid type through DataSysEventAdventure, against that
            // data's MaxCount.
            if (raidData.PlayCount >= raidData.MaxCount)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_732"), 0f);   //  "调教次数已用完"
            }
            // 判断体力
            else if (user.ViewUser.stamina < raidLevelConfig.StaminaCost)
            {
                GameResourceUtil.OnInsufficientStanima();
            }
            else
            {
                Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
                battleState.PrepareRestartBattle();
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleResultFrame);
            }
        }
        else if (Battle3DState.CurrentBattleType == EBattle3DType.eEliteInstance)
        {
            //判断挑战次数
            DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysAdventure adventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);

            // Elite play counts are read under level id 0 and compared with the daily limit from
            // the global config.
            int playCount = adventure.GetLevelCount(0);//精英每天固定只有1关

            if (playCount >= LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceDayCount)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_208"), 0f);
            }
            //判断体力
            else if (User.ViewUser.stamina < Battle3DState.CurrEliteInstanceConfig.StaminaCost)
            {
                GameResourceUtil.OnInsufficientStanima();
            }
            else
            {
                Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
                battleState.PrepareRestartBattle();
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BattleResultFrame);
            }
        }

        BattleMainFrame.Instance.HandleCheckRegisterBattleConfirmButton(null);
    }

    /// <summary>
    /// Passes straight through to ShopFrame's handling of insufficient mojo.
    /// </summary>
    void ShowInsufficientMojo()
    {
        ShopFrame.Instance.DealInsufficientMojo();
    }

    /// <summary>
    /// Buys one BeerItem. The user's mojo must be strictly above the price (mojo equal to the price
    /// counts as insufficient), and the shop must allow at least one more purchase; otherwise a
    /// dialog or toast appears and no request is sent.
    /// </summary>
    public void BuyStamina()
    {
        DataSysUser User = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        DataSysShop shop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
        int totalMojo = shop.CalSingleShopItemMojo((int)GlobalType.BeerItem);
        if (User.ViewUser.mojo <= totalMojo)
        {
            ShopFrame.Instance.DealInsufficientMojo();
            return;
        }

        if (ShopFrame.Instance.GetMaxBuyNumber((int)GlobalType.BeerItem) <= 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1474"), 0f);
            return;
        }

        HttpItemSender.SendBuyItemRequset((int)GlobalType.BeerItem, 0, 1);
    }
    /// <summary>
    /// Uses one BeerItem from the bag and closes the common dialog. A missing item or a count of 0
    /// only shows the "text_655" toast.
    /// </summary>
    public void UserBeer()
    {
        LittleEmpire2.GameLogic.DataSystem.DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
        view.PBViewItem wine = dataSysUser.GetItem((int)GlobalType.BeerItem);
        if (null == wine || wine.count <= 0)
        {
            LittleEmpire2.GameLogic.UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"),0f);
            return;
        }
        HttpItemSender.SendPBItemUseMessage(wine.id, 1);

        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);

    }

    /// <summary>
    /// Collects the kinds of improvement available to the carried heroes. Each LoseHintPriority
    /// value is added at most once however many heroes qualify, the list is sorted ascending, and
    /// at most four are returned. The bag list is rebuilt before the checks run.
    /// </summary>
    List<int> CalculateLoseHintTypes()
    {
        DataSysItem itemData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
        itemData.ReBuildBagList();

        DataSysWarrior data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

        List<int> ret = new List<int>();
        foreach (long heroId in data.CarryedHeros)
        {
            if (GameLogicUtil.IsHeroCanHaveMoreExp(heroId) 
                || GameLogicUtil.IsHeroCanEvolve(heroId) 
                || GameLogicUtil.IsHeroCanMasterLevelUp(heroId) 
                || GameLogicUtil.IsHeroCanBreakOut(heroId)
                || GameLogicUtil.IsHeroHaveWearArtifact(heroId) 
                )
            {
                if (!ret.Contains(LoseHintPriority.CanLevelUpHero))
                {
                    ret.Add(LoseHintPriority.CanLevelUpHero);
                }

            }

            if (GameLogicUtil.IsHeroHaveEquipCanStrengthen(heroId)
                || GameLogicUtil.IsHeroHaveEquipCanUpgrade(heroId))
            {
                if (!ret.Contains(LoseHintPriority.CanEvolveEquipOrCanStrengthenEquip))
                {
                    ret.Add(LoseHintPriority.CanEvolveEquipOrCanStrengthenEquip);
                }
            }

            if (GameLogicUtil.IsHeroCanLevelUpSoldier(heroId))
            {
                if (!ret.Contains(LoseHintPriority.CanSoldierLevelUp))
                {
                    ret.Add(LoseHintPriority.CanSoldierLevelUp);
                }
            }

            if (GameLogicUtil.IsHeroHaveSkillCanLevelUp(heroId) )
            {
                if (!ret.Contains(LoseHintPriority.CanSkillLevelUp))
                {
                    ret.Add(LoseHintPriority.CanSkillLevelUp);
                }
            }
        }

        if (ret.Count > 0)
        {
            // Sorts by the priority values themselves, smallest first. For example [3, 0, 2]
            // becomes [0, 2, 3], which also sets the left-to-right order of the hints.
            ret.Sort(delegate(int a, int b)
            {
                return a - b;
            }
            );
        }

        // Keeps the first four entries after sorting.
        if (ret.Count > 4)
        {
            return ret.GetRange(0, 4);
        }

        return ret;
    }

    void UpdateHeroToBattleIndicator()
    {
    }
}
