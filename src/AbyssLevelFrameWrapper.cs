/*
 * Shows the details of one level: stars, title, description, gold, personal best time, the zone
 * record, opponents and drops. SetConfig is the entry point; it stores the config and rebuilds the
 * widgets from the config and data systems. The record button replays the zone record as a battle
 * report. The fight button checks the chapter state, then opens hero preparation, which on
 * confirmation closes the frame and sends the prepare request. Closing plays the panel tween in
 * reverse and deactivates the frame when it finishes.
 */
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using UnityEngine;
using LittleEmpire2;
using rpc;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using view;

/// <summary>
/// 深渊试炼 关卡详情界面
/// </summary>
public class AbyssLevelFrameWrapper : MonoBehaviour {

	#region Fields

	#region Editor Prefab

	public XDataAbyssLevelFrameWrapper BaseType;

	#endregion

	#endregion

	#region Unity Life Circle

	void Start () {

	}

	void Awake() {
		BaseType = GetComponent<XDataAbyssLevelFrameWrapper>();
		if (BaseType != null)
			enabled = BaseType.enabled;
	}

	#endregion

	private AdventureHeroAvatar heroAvatar;
	public AdventureHeroAvatar HeroAvatar
	{
		get
		{
			// Attaches the avatar component to the XHeroAvatar template on first access and caches
			// it.
			return this.heroAvatar ?? (this.heroAvatar = BaseType.XHeroAvatar.gameObject.EnsureComponent<AdventureHeroAvatar>());
		}
	}
    #region UI
    private AbyssInstanceLevelConfig config;
    private void RefreshUI()
    {
        // SetConfig can run before Awake, so BaseType is fetched here if still unset.
        if (BaseType == null)
            BaseType = GetComponent<XDataAbyssLevelFrameWrapper>();

        var instanceConfig = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetInstanceConfig(config.InstanceID);
        var levelIdx = App.Game.ConfigureMgr.AbyssInstanceConfigMgr.GetLevelIndex(config);
        var abyssSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
        var levelData = abyssSys.GetLevelData(config.LevelID);
        var levelStar = abyssSys.GetLevelStar(config.LevelID);

        // The first levelStar stars are lit and the rest up to three are gray; with 2 stars,
        // indices 0 and 1 are lit and index 2 is gray.
        for (int i = 0; i < levelStar; ++i)
        {
            BaseType.RankStars[i].spriteName = "icon_pve_level";
        }
        for (int i = levelStar; i < 3; ++i)
        {
            BaseType.RankStars[i].spriteName = "icon_pve_level_gray";
        }

        // Chapter name plus a 1-based level number, so level index 0 shows as "… - 1".
        BaseType.TitleLabel.text = MultilanguageMgr.GetMutiText(instanceConfig.NameID) + " - " + (levelIdx + 1);
        BaseType.DescLabel.text = MultilanguageMgr.GetMutiText(config.DescID);
        BaseType.GoldLabel.text = config.Gold.ToString();
        // Shows "--:--" when the player has no data for this level.
        BaseType.PersonalRecordTimeLabel.text = levelData == null ? "--:--" : levelData.passTime.ToMinuteSecondString();

        var rankData = abyssSys.GetLevelRank(config.LevelID);
        // The zone record group is hidden when no rank data exists.
        if (rankData != null)
        {
            BaseType.ZoneRecordGroupObj.SetActive(true);
            BaseType.RecordNameLabel.text = rankData.name;
            BaseType.RecordAllianceLabel.text = rankData.allianceName;
            BaseType.RecordTimeLabel.text = rankData.passTime.ToMinuteSecondString();
            BaseType.RecordAvatar.spriteName = UIUtils.GetUserIcon(rankData.icon);
        }
        else
        {
            BaseType.ZoneRecordGroupObj.SetActive(false);
        }

        // Both grids are emptied and refilled with clones of their templates; repositionNow asks
        // the grid to lay them out again.
        BaseType.OpponentGrid.gameObject.RemoveAllChildren();
        foreach (var opp in config.OpponentInfoList)
        {
            var go = NGUITools.AddChild(BaseType.OpponentGrid.gameObject, BaseType.XHeroAvatar.gameObject);
            go.SetActive(true);
            var avatar = go.EnsureComponent<AdventureHeroAvatar>();
            avatar.SetData(opp);
        }
        BaseType.OpponentGrid.repositionNow = true;

        BaseType.DropItemGrid.gameObject.RemoveAllChildren();
        foreach (var drop in config.Drops)
        {
            var go = NGUITools.AddChild(BaseType.DropItemGrid.gameObject, BaseType.XDropItem.gameObject);
            go.SetActive(true);
            var item = go.EnsureComponent<AbyssDropItem>();
            item.SetGid(drop);
        }
        BaseType.DropItemGrid.repositionNow = true;
    }

    public void SetConfig(AbyssInstanceLevelConfig config)
    {
        this.config = config;

        // A null config is stored but leaves the widgets unchanged.
        if (config != null)
            RefreshUI();
    }

    #endregion

    #region Button Events

    /// <summary>
    /// 关闭 确定 按钮
    /// </summary>
    public void OnCloseBtn()
    {
        App.SoundMgr.Play(AudioResources.screenup);
        // The finish callback is found by method name, so renaming TweenFinishClose breaks the
        // close.
        BaseType.PanelTween.AddOnFinished(new EventDelegate(this, "TweenFinishClose"));
        BaseType.PanelTween.PlayReverse();
        BaseType.PanelTween.enabled = true;
    }

    public void OnRecordBtn()
    {
        Logger.Log("OnRecordBtn invoked.");
        var abyssSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
        // Uses the zone record's rank data. The callback makes the record holder the "self" side
        // with blank single-entry opponent arrays, closes this frame and enters battle-report mode
        // with the playback.
        var rankData = abyssSys.GetLevelRank(config.LevelID);
        LittleEmpire2.GameLogic.HttpMsgSender.HttpAbyssSender.SendAbyssInstanceRankPlaybackMessage(config.InstanceID, config.LevelID, rankData.rankId, 0, (req, resp) =>
        {
            var response = resp.abyssInstanceRankPlayback.response;
            BattleMainFrame.SelfIconID = rankData.icon;
            BattleMainFrame.SelfUserName = rankData.name;
            BattleMainFrame.SelfLevel = 0;

            BattleMainFrame.OppoIconID = new int[1];
            BattleMainFrame.OppoUserName = new string[] { string.Empty };
            BattleMainFrame.OppoLevel = new int[1];

            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AbyssLevelFrame);
            Battle3DState.CurrAbyssConfig = config;
            Battle3DState.CurrentReportType = EBattle3DReportType.eAbyss;
            Battle3DState.EnterBattle(EBattle3DType.eBattleReport, new [] { response.playback }, true);
        });
    }

    public void OnFightBtn()
    {
        var abyssSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
        // Fighting is allowed only on the chapter's current level while the chapter run is
        // still in battle.
        if (abyssSys.GetCurrentLevelID(config.InstanceID) != config.LevelID
            || abyssSys.GetCurrentInstanceStatus(config.InstanceID) != AbyssField.InstanceStatusInBattle)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1903"));
        }
        else
        {
            var instanceData = abyssSys.GetInstanceData(config.InstanceID);
            // Hero data is built from the instance data before the preparation frame opens.
            // Confirmation closes this frame, records the config for the battle state and sends
            // the prepare request for this level.
            abyssSys.BuildAbysHeroData(instanceData);
            
            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AbyssLevelFrame);
                Battle3DState.CurrAbyssConfig = config;
                LittleEmpire2.GameLogic.HttpMsgSender.HttpAbyssSender.SendPrepareRequest(config.LevelID);
            }, FightHeroPrepareFrame.EPrepareType.eAbyss, instanceData);
        }

    }

    #endregion

    #region Tweener Callbacks
    private void TweenFinishClose()
    {
        // Called when the reverse panel tween finishes, through the delegate added in OnCloseBtn.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AbyssLevelFrame, true);
    }
    #endregion
}
