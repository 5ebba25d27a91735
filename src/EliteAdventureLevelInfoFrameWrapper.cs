/*
 * Shows one elite level from an EliteInstanceConfig passed to SetConfig, which stores the config
 * and redraws at once. The display covers the name, stamina cost, gold, exp, description,
 * remaining daily plays and up to RewardFrames.Length reward slots. OnFightBtn rechecks the daily
 * count and the stamina before starting the battle. OnClose plays the panel tween in reverse, and
 * OnTweenAnimationDone closes the frame only after a close was requested. Awake must run before
 * SetConfig, because it captures the label colours that RefreshUI restores.
 */
using System;

using UnityEngine;

using config;
using cfg = config;

using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Conf;
using LU = LittleEmpire2.GameLogic.UI.UICommon;

public class EliteAdventureLevelInfoFrameWrapper : MonoBehaviour
{
    #region Inspector Variables

    /// <summary>
    /// Passed to GetLevelCount as the level id for both the displayed count and the fight check, so
    /// the daily count is read from id 0 and not from config.InstanceID.
    /// </summary>
    public const int PlayCountMockupID = 0;

    public UILabel TitleLabel;
    public UILabel CountLabel;
    public UILabel StaminaLabel;
    public UILabel GoldLabel;
    public UILabel ExpLabel;
    public UILabel DescriptionLabel;

    public UITweener PanelTweener;

    public GameObject[] ArtifactIndicators;

    public ItemIcon[] RewardIcons;
    public ItemBackground[] RewardBackgroundIcons;
    public GameObject[] RewardFrames;

    public GameObject[] SoulIndicatorObjs;
    public GameObject[] FragmentIndicatorObjs;

    /// <summary>
    /// This stays null until SetConfig is called, and both RefreshUI and OnFightBtn dereference it.
    /// </summary>
    EliteInstanceConfig config;
    #endregion Inspector Variables

    /// <summary>
    /// These colours are captured once, so a label turned red can go back to its original colour
    /// when the value recovers.
    /// </summary>
    private Color challengeCountDefaultColor, staminaCountDefaultColor;

    void Awake()
    {
        XDataEliteAdventureLevelInfoFrameWrapper xData = GetComponent<XDataEliteAdventureLevelInfoFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            TitleLabel = xData.TitleLabel;
            CountLabel = xData.CountLabel;
            StaminaLabel = xData.StaminaLabel;
            GoldLabel = xData.GoldLabel;
            ExpLabel = xData.ExpLabel;
            DescriptionLabel = xData.DescriptionLabel;
            PanelTweener = xData.PanelTweener;
            ArtifactIndicators = xData.ArtifactIndicators;
            // Each slot receives the existing ItemIcon, or one is added, and null source entries
            // stay null. RefreshUI indexes these arrays, ArtifactIndicators and the indicator
            // arrays with the same reward index i, so each needs at least as many entries as the
            // number of rewards shown.
            RewardIcons = new ItemIcon[xData.RewardIcons.Length];
            for (int i = 0; i < xData.RewardIcons.Length; ++i)
            {
                if (xData.RewardIcons[i] != null)
                {
                    RewardIcons[i] = xData.RewardIcons[i].gameObject.GetComponent<ItemIcon>();
                    if (RewardIcons[i] == null)
                    {
                        RewardIcons[i] = xData.RewardIcons[i].gameObject.AddComponent<ItemIcon>();
                    }
                }
            }
            RewardBackgroundIcons = new ItemBackground[xData.RewardBackgroundIcons.Length];
            for (int i = 0; i < xData.RewardBackgroundIcons.Length; ++i)
            {
                if (xData.RewardBackgroundIcons[i] != null)
                {
                    RewardBackgroundIcons[i] = xData.RewardBackgroundIcons[i].gameObject.GetComponent<ItemBackground>();
                    if (RewardBackgroundIcons[i] == null)
                    {
                        RewardBackgroundIcons[i] = xData.RewardBackgroundIcons[i].gameObject.AddComponent<ItemBackground>();
                    }
                }
            }
            RewardFrames = xData.RewardFrames;
            SoulIndicatorObjs = xData.SoulIndicatorObjs;
            FragmentIndicatorObjs = xData.FragmentIndicatorObjs;
        }
        // This runs whether or not XData exists, so CountLabel and StaminaLabel must already be
        // assigned here.
        challengeCountDefaultColor = CountLabel.color;
        staminaCountDefaultColor = StaminaLabel.color;
    }

    public void SetConfig(EliteInstanceConfig config)
    {
        this.config = config;
        RefreshUI();
    }

    private void RefreshUI()
    {
        TitleLabel.text = MultilanguageMgr.GetMutiText(config.NameID);
        DataSysUser dataSysUser = (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
        DataSysAdventure adventureSys = (DataSysAdventure)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE));

        // The label turns red only when current stamina is below the cost, e.g. stamina 5 against
        // a cost of 6. Equal values keep the default colour.
        StaminaLabel.color = dataSysUser.ViewUser.stamina < config.StaminaCost ? Color.red : staminaCountDefaultColor;
        StaminaLabel.text = config.StaminaCost.ToString();
        GoldLabel.text = config.Gold.ToString();
        ExpLabel.text = config.PlayerExp.ToString();
        DescriptionLabel.text = MultilanguageMgr.GetMutiText(config.DescriptionID);

        int CurrDayCount = adventureSys.GetLevelCount(PlayCountMockupID);
        // Remaining plays are the daily limit minus today's count, e.g. a limit of 3 with 1 played
        // shows "2". A count at or above the limit turns the label red.
        CountLabel.text = (App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceDayCount - CurrDayCount).ToString();
        if (CurrDayCount >= App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceDayCount)
            CountLabel.color = Color.red;
        else
            CountLabel.color = challengeCountDefaultColor;

        // Update Rewards
        for (int i = 0; i < Mathf.Min(RewardFrames.Length, config.Rewards.Count); ++i)
        {
            // The loop covers min(frames, rewards) slots, e.g. with 4 frames and 2 rewards, slots
            // 0 and 1 are filled and the loop below hides slots 2 and 3. Rewards beyond the frame
            // count are not shown.
            RewardFrames[i].SetActive(true);
            RewardIcons[i].SetIconType((GlobalType)config.Rewards[i].type);
            RewardFrames[i].GetComponent<ItemFrame>().SetItemType((GlobalType)config.Rewards[i].type);
            RewardBackgroundIcons[i].SetItemType((GlobalType)config.Rewards[i].type);

            GlobalType type = (GlobalType)config.Rewards[i].type;
            if (type.IsArtifact())
            {
                // The reward's type value is used as the artifact config id. The indicator is
                // shown when no config is found or the config's type is anything other than
                // ARTIFACT_SOUL.
                var artifactConfig = App.Game.ConfigureMgr.GetArtifactConf(config.Rewards[i].type);
                ArtifactIndicators[i].gameObject.SetActive(artifactConfig == null
                                                            || artifactConfig.type != (int)PBArtifactConf.PBArtifactType.ARTIFACT_SOUL);
            }
            else
            {
                ArtifactIndicators[i].gameObject.SetActive(false);
            }

            // Soul and fragment indicators are optional per slot, so null entries are skipped.
            if (SoulIndicatorObjs[i] != null)
            {
                SoulIndicatorObjs[i].SetActive(type.IsHeroSoul());
            }
            if (FragmentIndicatorObjs[i] != null)
            {
                FragmentIndicatorObjs[i].SetActive(type.IsGemFragment() || type.IsEquipFragment() || type.IsArtifactFragment());
            }
        }

        // When there are more rewards than frames, this starts past the end and does nothing.
        for (int i = config.Rewards.Count; i < RewardFrames.Length; ++i)
        {
            RewardFrames[i].SetActive(false);
        }
    }

    public void OnFightBtn()
    {
         Logger.LogCyan("Fight button trigger for elite instance w/ ID: " + config.InstanceID);
        DataSysUser dataSysUser = (DataSysUser)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
        DataSysAdventure adventureSys = (DataSysAdventure)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE));
        int CurrDayCount = adventureSys.GetLevelCount(PlayCountMockupID);
        // The daily limit is checked again at click time, because the count may have changed since
        // RefreshUI last ran.
        if (CurrDayCount >= App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceDayCount)
        {
            LU.ShowToast(MultilanguageMgr.GetMutiText("text_208"), 0f);
        }
        else
        {
            // In order, this pushes the store frame, publishes the config through the static
            // Battle3DState.CurrEliteInstanceConfig, and sends the prepare request. Only when the
            // active state is AdventureChapterState does it then fly to the chapter anchor at this
            // instance's index.
            System.Action realFight = () =>
            {
                App.Game.GUIFrameMgr.PushStoreFrame();
                LittleEmpire2.GameLogic.GameState.Battle3DState.CurrEliteInstanceConfig = this.config;
                HttpBattleSender.EliteInstancePrepareRequest(config.InstanceID);
                int index = App.Game.ConfigureMgr.EliteInstanceConfigMgr.GetIndexByInstanceId(config.InstanceID);
                LittleEmpire2.GameLogic.GameState.AdventureChapterState acs = App.Game.GameStateMgr.ActiveState as LittleEmpire2.GameLogic.GameState.AdventureChapterState;
                if (null != acs)
                {
                    acs.FlyToBattle(LittleEmpire2.GameLogic.GameState.EBattle3DType.eEliteInstance, LittleEmpire2.GameLogic.Adventure.ChapterModelButtons.ActiveInstance.GetChapterAnchor(index));
                }
            };

            // With too little stamina, only the buy dialog opens and the fight is not started, so
            // the player must press again afterwards.
            if (dataSysUser.ViewUser.stamina < config.StaminaCost)
            {
                LU.ShowBuyStaminaDlg(LU.BuyStaminValueGid);
            }
            else
            {
                realFight();
            }
        }
    }

    private void ShowInsufficientMojo()
    {
        Logger.Log("Should show insifficient mojo dialog.");
        LittleEmpire2.GameLogic.UI.ShopFrame.Instance.DealInsufficientMojo();
    }

    /// <summary>
    /// Set on the first OnClose, so repeated calls do not restart the reverse tween. If
    /// OnTweenAnimationDone runs while it is still false, the frame stays open.
    /// </summary>
    bool closeTweenPlaying = false;
    public void OnClose()
    {
        if (!closeTweenPlaying)
        {
            PanelTweener.PlayReverse();
            closeTweenPlaying = true;
        }
    }

    public void OnTweenAnimationDone()
    {
        if (closeTweenPlaying)
        {
            App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureLevelInfoFrame);
        }
    }
}
