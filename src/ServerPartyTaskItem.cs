/*
 * Drives one row of a server event task list. RefreshUI takes a task config, looks up the player's
 * progress record for it in the task-list data system, and sets the description, progress text,
 * button label and finish mask; it then rebuilds the reward icons from a template child. The
 * config and record it stores are what OnClick and ClickOnButton read later, so RefreshUI has to
 * run before either of them. ClickOnButton acts on the task status: it either claims the reward
 * through an HTTP request or calls DoTaskLink. DoTaskLink maps the task's link number to a screen,
 * a state switch or a request, checking level gates first. For link numbers up to 1000 it closes
 * the event panel afterwards, unless a gate refused the jump and showed a toast or message box.
 */
using UnityEngine;
using System;
using config;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.GameState;

public class ServerPartyTaskItem : MonoBehaviour
{
    /// <summary>
    /// Inspector references. Awake overwrites them when an XDataServerPartyTaskItem component sits
    /// on the same object. RewardItem is the template child that is cloned once per reward.
    /// </summary>
    public UIGrid RewardGrid;
    public GameObject RewardItem;
    public UILabel Desc;
    public UILabel Progress;
    public UILabel ButtonText;
    public GameObject SelectedMask;
    public GameObject ButtonObject;
    public GameObject FinishMask;

    /// <summary>
    /// Set by RefreshUI. OnClick and ClickOnButton read its gid, taskLink and condition list, so
    /// neither works before a refresh.
    /// </summary>
    PBNewerTaskConf taskConf = null;
    /// <summary>
    /// Player progress record for taskConf, filled only when the task-list data system holds an
    /// entry for its gid. Null means there is no record, and both the label logic and the click
    /// logic handle that like a new task.
    /// </summary>
    view.PBViewUserNewerTask taskView = null;

    void Start()
    {

    }

    public void SetSelectedMask(int gid)
    {
    }

    void OnClick()
    {
        // Unity's SendMessageUpwards delivers ChooseTask with the task gid to a handler on this
        // object or on one of its parents. taskConf must already be set by RefreshUI.
        this.SendMessageUpwards("ChooseTask", taskConf.gid);
    }

    /// <summary>
    /// Rebuilds the whole row from conf in three steps: texts first, then button state, then
    /// rewards. It can be called again on the same item, because the reward clones from the last
    /// call are removed before new ones are made.
    /// </summary>
    public void RefreshUI(PBNewerTaskConf conf)
    {
        this.taskConf = conf;
        // The task-list data system owns the per-task progress records, keyed by gid.
        var subSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_TASKLIST) as LittleEmpire2.GameLogic.DataSystem
            .DataSysTaskList;
        Desc.text = LittleEmpire2.MultilanguageMgr.GetMutiText(taskConf.target);

        // Stays 0 when there is no record, so a task with no record shows 0 over its target.
        int CurCount = 0;
        if (subSys.ServerPartyTaskViewDic.ContainsKey(taskConf.gid))
        {
            taskView = subSys.ServerPartyTaskViewDic[taskConf.gid];
            CurCount = taskView.count;
        }

        // Link 4 is the one DoTaskLink sends to the battle list; rows with that link show no
        // progress count.
        if (taskConf.taskLink == 4)
        {
            Progress.text = string.Empty;
        }
        else
        {
            // Claimed and expired tasks hide the count as well.
            if (taskView != null && (taskView.status == (int)view.TaskStatus.StateGet || taskView.status == (int)view.TaskStatus.StateEnd))
            {
                Progress.text = string.Empty;
            }
            else
            {
                // Caps the shown count at the target. For example, count 7 with target 5 shows 5 /
                // 5. The pair is joined into one string and passed into the localized format text.
                int shownCount = Mathf.Min(CurCount, taskConf.conditionList.targetCount);
                Progress.text = string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1975"), shownCount + " / " + taskConf.conditionList.targetCount);
            }
        }

        // Resets the row to its default look before the status branches, since the item may be
        // reused for a task in another state.
        FinishMask.SetActive(false);
        ButtonObject.SetActive(true);
        // The arrow sprite is the first child of the button label. It is switched on only in the
        // finished-but-unclaimed branch.
        var arrow = ButtonText.transform.GetChild(0).GetComponent<UISprite>();
        arrow.enabled = false;

        // No record gets the same label as a new task that is still open.
        if (taskView == null)
        {
            ButtonText.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_571");
        }
        else if (taskView.status == (int)view.TaskStatus.StateNew)
        {
            var User = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
            view.PBViewUserOpenServerAttr userServerAttr = User.ViewUser.userServerAttr;
            // Without server-attribute data the time check is skipped and the normal label is
            // shown.
            if (userServerAttr != null)
            {
                // currentTimeMillis is in milliseconds, and the end time is multiplied by 1000
                // before the compare, so it is held in seconds. An end time of 500 becomes 500000
                // ms.
                var curTime = LittleEmpire2.Base.Util.SysUtil.currentTimeMillis();
                // Once the end time has passed, a new task gets a different label. ClickOnButton
                // still runs DoTaskLink for it.
                if (subSys.NewerTaskActiveEndTime * 1000 < curTime)
                {
                    ButtonText.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_2001");
                }
                else
                {
                    ButtonText.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_571");
                }
            }
            else
            {
                ButtonText.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_571");
            }
        }
        else if (taskView.status == (int)view.TaskStatus.StateFinish)
        {
            // Finished but unclaimed: the arrow is shown, and ClickOnButton claims the reward.
            ButtonText.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_494");
            arrow.enabled = true;
        }
        else if (taskView.status == (int)view.TaskStatus.StateGet)
        {
            // Claimed: the button object is hidden and the finish mask is shown in its place.
            FinishMask.SetActive(true);
            ButtonObject.SetActive(false);
        }
        else if (taskView.status == (int)view.TaskStatus.StateEnd)
        {
            // Expired tasks get the same look as claimed ones.
            FinishMask.SetActive(true);
            ButtonObject.SetActive(false);
        }

        // Clears reward items from an earlier refresh, keeping the template itself.
        for (int i = RewardGrid.transform.childCount - 1; i >= 0; i--)
        {
            // Walks backward so that removing a child does not shift the indices still to be
            // visited.
            Transform child = RewardGrid.transform.GetChild(i);
            if (child.gameObject == RewardItem)
                continue;
            NGUITools.Destroy(child.gameObject);
        }

        foreach (var configRewards in taskConf.rewards)
        {
            // Makes one clone of the template per reward, in config order; a config with no
            // rewards leaves the grid empty. The template may be kept inactive, so each clone is
            // switched on.
            GameObject go = GameObject.Instantiate(RewardItem);
            go.SetActive(true);
            // Setting transform.parent keeps the world transform, so scale and position are reset
            // to local defaults before the grid lays the clones out.
            go.transform.parent = RewardGrid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Each clone shows its reward from type, count and level, with an empty string as the
            // last argument.
            go.GetComponent<VipRewardItem>().InitVipRewardInfo(configRewards.type, configRewards.count, configRewards.level,
                string.Empty);
        }

        // Runs once after all clones are added, so the grid spaces them in a single pass.
        this.RewardGrid.Reposition();
    }

    /// <summary>
    /// Acts on the status stored by RefreshUI, matching the button label. No record or a new task
    /// jumps to the task's content; finished claims the reward; claimed only logs; expired shows a
    /// toast.
    /// </summary>
    public void ClickOnButton()
    {
        // Stays -1 when the condition list has fewer than two entries. Otherwise the second
        // condition is used as a bit index, so 2 gives 1 << 2 = 4. DoTaskLink uses it only for
        // instance links above 1000.
        int difficultMask = -1;
        if(taskConf!=null && taskConf.conditionList.condition.Count > 1) {
            difficultMask = 1 << taskConf.conditionList.condition[1];
        }
        if (taskView == null)
        {
            DoTaskLink(taskConf.taskLink, difficultMask);
        }
        else if (taskView.status == (int)view.TaskStatus.StateNew)
        {
            DoTaskLink(taskConf.taskLink, difficultMask);
        }
        else if (taskView.status == (int)view.TaskStatus.StateFinish)
        {
            // Only the claim request is sent here; this method does not refresh the row.
            LittleEmpire2.GameLogic.HttpMsgSender.HttpActivitySender.GetServerPartyTaskReward(taskConf.gid);
        }
        else if (taskView.status == (int)view.TaskStatus.StateGet)
        {
            UnityEngine.Debug.LogError("already get reward");
        }
        else if (taskView.status == (int)view.TaskStatus.StateEnd)
        {
            LittleEmpire2.GameLogic.UI.UICommon.ShowToast("past activity time");
        }
    }

    /// <summary>
    /// Maps a link number to a jump. Values above 1000 are instance level ids and are handled
    /// before the switch; smaller values pick a case in the switch. A number with no case, or with
    /// an empty case, does nothing but still closes the event panel.
    /// </summary>
    void DoTaskLink(int Link,int difficultMask = -1)
    {
        Logger.Log("DoTaskLink:" + Link);
        // Cleared by each switch branch that refuses the jump with a toast or message box, so the
        // event panel stays open behind the message.
        bool DeactiveSomeFrame = true;
        if (Link > 1000)
        { //-------------------- 副本id 
            // If no level config exists for the id, nothing happens at all.
            var instnace = LittleEmpire2.App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(Link);
            if (instnace != null)
            {
                var User = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
                var DataAdv = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ADVENTURE) 
                    as LittleEmpire2.GameLogic.DataSystem.DataSysAdventure);
                // Opens the level only when the user meets its minimum user level and the
                // adventure data does not report it locked; otherwise it shows a toast.
                if (User.ViewUser.level >= instnace.MinUserLevel && !DataAdv.IsLevelLocked(Link))
                {
                    AdventureLevelInfoFrame AdvFrame = (LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureLevelInfoFrame)) as AdventureLevelInfoFrame;
                    // Config and mask are set on the frame object before it is activated, so the
                    // frame has them when it opens.
                    AdvFrame.Config = instnace;
                    AdvFrame.DefaultDifficultMask = difficultMask;
                    LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureLevelInfoFrame);
                }
                else
                {
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(LittleEmpire2.MultilanguageMgr.GetMutiText("text_666"));
                    DeactiveSomeFrame = false;
                }
            }
            // Every instance path returns here, so the panel-closing step after the switch is not
            // reached for these links.
            return;
        }

        switch (Link)
        {
            case 1: // 主线副本

                break;
            case 2:
                break;
            case 3:
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.TaskListFrame);
                break;

            case 4:
                var User = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER)
                    as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
                var pvpOpenValue = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.pvpLevel;
                // Gate: the user level must reach globalConf.pvpLevel.
                if (User.ViewUser.level >= pvpOpenValue)
                {
                    BuildingState State = LittleEmpire2.App.Game.GameStateMgr.ActiveState as BuildingState;
                    if (State != null) //in current base
                    {
                        LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.BattleListFrame);
                    }
                    else
                    {
                        // Outside the base, the battle list is pushed onto the frame manager's
                        // restore stack before the switch to the building state is started.
                        LittleEmpire2.App.Game.GUIFrameMgr.PushOneAdditionFrameToRestoreStack((int)LittleEmpire2.GameLogic.UI.GameFrameID.BattleListFrame);
                        LittleEmpire2.App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal), true);
                    }
                }
                else {
                    var fmt = LittleEmpire2.MultilanguageMgr.GetMutiText("text_192");
                    // The toast shows the open level plus one; for example, a pvpLevel of 10 puts
                    // 11 into {0}.
                    fmt = fmt.Replace("{0}", (pvpOpenValue + 1).ToString());
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(fmt);
                    DeactiveSomeFrame = false;
                }
                break;

            case 5:
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.MainUIFrame);
                break;

            case 6:
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.BagFrame);
                break;

            case 7: //训练营
                // The upgrade frame lists the soldiers of the player's training institute, as its
                // building menu opens it.
                LittleEmpire2.GameLogic.UI.SoldierUpgradeFrame.Instance.SelectObj = LittleEmpire2.App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.TrainingInstitute);
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.SoldierUpgradeFrame);
                break;

            case 8: //兵营
                // Only a barracks that the scene manager reports as free is used; with none, a
                // message box is shown instead of a toast.
                var freeBarracks = LittleEmpire2.App.Game.LogicSceneMgr.GetFreeBarracks();
                if (freeBarracks != null)
                {
                    var Frame = LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.SoldierRecruitmentFrame) as
                        LittleEmpire2.GameLogic.UI.SoldierRecruitmentFrame;
                    // Both the shared recruitment frame and the recruitment data system get the
                    // chosen building before the frame opens.
                    Frame.SelectObj = freeBarracks;
                    var subSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_SOLDIERRECRUITMENT) as LittleEmpire2.GameLogic.DataSystem
                        .DataSysSoldierRecruitment;
                    subSys.CurrentId = freeBarracks.ServerId;
                    LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.SoldierRecruitmentFrame);
                }
                else
                {
                    LittleEmpire2.GameLogic.UI.UICommon.ShowMessageBox("No Barrack or Barrack is busy!!!");
                    DeactiveSomeFrame = false;
                }

                break;
            case 9: // magic
                break;
            case 10: //精灵兽栏
                // Same path as case 8, with an elf tree house as the building.
                var freeTreeHome = LittleEmpire2.App.Game.LogicSceneMgr.GetFreeElfTreeHouse();
                if (freeTreeHome != null)
                {
                    var Frame = LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.SoldierRecruitmentFrame) as
                        LittleEmpire2.GameLogic.UI.SoldierRecruitmentFrame;
                    Frame.SelectObj = freeTreeHome;
                    var subSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_SOLDIERRECRUITMENT) as LittleEmpire2.GameLogic.DataSystem
                        .DataSysSoldierRecruitment;
                    subSys.CurrentId = freeTreeHome.ServerId;
                    LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.SoldierRecruitmentFrame);
                }
                else
                {
                    LittleEmpire2.GameLogic.UI.UICommon.ShowMessageBox("No ElfTreeHouse or ElfTreeHouse is busy!!!");
                    DeactiveSomeFrame = false;
                }
                break;
            case 11: // 煽动者
                break;
            case 12: // 召唤英雄
                // Wrapped in an action so it can run at once or as the callback of a switch to the
                // building state. It checks the state again itself and opens the bistro only when
                // a BuildingState is active.
                System.Action summonAction = () =>
                    {
                        BuildingState state = LittleEmpire2.App.Game.GameStateMgr.ActiveState as BuildingState;
                        if (state != null) //in current base
                        {
                            LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ServerPartyFrame, false);
                            LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.BistroFrame);
                        }
                    };

                // Outside the building state, the action is stored as GotoSummonCallback on the
                // switch parameter instead of running now.
                if (LittleEmpire2.App.Game.GameStateMgr.ActiveState.ID != GameStateID.ST_BUILDING)
                {
                    BuildingStateParam param = new BuildingStateParam(EBattle3DType.eNormal);
                    param.GotoSummonCallback = summonAction;
                    LittleEmpire2.App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, param, true);
                }
                else
                {
                    summonAction();
                }

                break;
            case 13: // crusade
                break;
            case 14: // chicken run
                break;
            case 15: // vip level up chest
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.VipInfoFrame);
                break;
            case 16: // world boss
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.AllianceAdventureFrame);
                break;
            case 17: // devil smith
                break;
            case 18: // mystery shop
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ShopFrame);
                break;
            case 19: // daily adventure
                LittleEmpire2.GameLogic.UI.AdventureMapFrame.Show();
                break;
            case 20: // gem wheel
                var User2 = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
                // Gate: user level against globalConf.grabOpenLevel; below it, the toast shows
                // that level plus one.
                var grabOpenValue = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel;
                if (User2.ViewUser.level >= grabOpenValue)
                {
                    LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.AdventureMapFrame);
                }
                else
                {
                    var fmt = LittleEmpire2.MultilanguageMgr.GetMutiText("text_724");
                    fmt = fmt.Replace("{0}", (grabOpenValue+1).ToString());
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(fmt);
                    DeactiveSomeFrame = false;
                }
                break;
            case 21: // artifact enhance
                var User3 = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
                var artifactOpenValue = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel;
                if (User3.ViewUser.level >= artifactOpenValue)
                {
                    var Frame = (LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactFrame)) as ArtifactFrame;
                    // Enhance mode is set on the frame before activation so the frame opens in
                    // that mode.
                    Frame.IsEnhanceMode = true;
                    LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactFrame);
                }
                else
                {
                    var fmt = LittleEmpire2.MultilanguageMgr.GetMutiText("text_192");
                    fmt = fmt.Replace("{0}", (artifactOpenValue + 1).ToString());
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(fmt);
                    DeactiveSomeFrame = false;
                }
                break;

            case 22: // levelup building
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.MainUIFrame);
                break;

            case 23: // crusade
                // Same deferral pattern as case 12, but the level gate runs first, and the action
                // moves the base state to the crusade field before opening the crusade frame.
                System.Action CrusadeAction = () =>
                {
                    BuildingState state = LittleEmpire2.App.Game.GameStateMgr.ActiveState as BuildingState;
                    if (state != null) //in current base
                    {
                        LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ServerPartyFrame, false);
                        state.PushToCrusadeField();
                        LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.CrusadeFrame);
                    }
                };
                var User11 = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
                // Below crusadeOpenLevel no switch happens, and the toast formats that level plus
                // one.
                if (User11.ViewUser.level < LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel)
                {
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1475"), (LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel+1)));
                    DeactiveSomeFrame = false;
                }
                else if (LittleEmpire2.App.Game.GameStateMgr.ActiveState.ID != GameStateID.ST_BUILDING)
                {
                    BuildingStateParam param = new BuildingStateParam(EBattle3DType.eNormal);
                    param.GotoSummonCallback = CrusadeAction;
                    LittleEmpire2.App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, param, true);
                }
                else
                {
                    CrusadeAction();
                }
                break;
            case 24: // buy diamond
                LittleEmpire2.GameLogic.UI.Utils.UIUtils.ShowBuyDiamondFrame();
                break;
            case 25: // hero equipIt
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.HeroAltarFrame);
                break;
            case 26: // munition Shop
                // The flag is cleared before activation so the shop opens as the regular shop.
                LittleEmpire2.GameLogic.UI.MysteryShopFrame.Instance.IsCrusadeShop = false;
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.MysteryShopFrame);
                break;
            case 27: // monument
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.RankListFrame);
                break;
            case 28: // farm
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.HeroAltarFrame);
                // The tab is picked after activation, through the frame's static instance.
                LittleEmpire2.GameLogic.UI.HeroAltarFrame.Instance.SetTab2();
                break;
            case 29: // pay
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ShopFrame);
                break;
            case 101: {
                LittleEmpire2.GameLogic.DataSystem.DataSysUser User4 = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER);
                var eliteOpenValue = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceOpenLevel;
                // Below eliteInstanceOpenLevel a toast is shown; otherwise the adventure map opens
                // in elite mode with -1 as its first argument.
                if (User4.ViewUser.level < eliteOpenValue)
                {
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(string.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1018"), (LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.eliteInstanceOpenLevel + 1)));
                    DeactiveSomeFrame = false;
                }
                else
                {
                    LittleEmpire2.GameLogic.UI.AdventureMapFrame.Show(-1 , LittleEmpire2.GameLogic.Adventure.AdventureMode.Elite);
                }
                break;
            }
            // Links 102, 103 and 104 all open the VIP info frame.
            case 102:
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.VipInfoFrame);
                break;
            case 103:
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.VipInfoFrame);
                break;
            case 104:
                LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.VipInfoFrame);
                break;
            case 106:
                    var User5 = (LittleEmpire2.GameLogic.DataSystem.DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER);
                    // Gated on globalConf.masteryLevel; passing it opens the VIP info frame.
                    if (User5.ViewUser.level < LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.masteryLevel)
                    {
                        var fmt = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1407").Replace("{0}", (LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.masteryLevel+1).ToString());
                        LittleEmpire2.GameLogic.UI.UICommon.ShowToast(fmt);
                        DeactiveSomeFrame = false;
                    }
                    else
                    {
                        LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.VipInfoFrame);
                    }
                break;
            case 107: //神器抽卡
                var User6 = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
                // This gate reads grabOpenLevel, as case 20 does; passing it opens the loot frame.
                var lootOpenValue = LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel;
                if (User6.ViewUser.level >= lootOpenValue)
                {
                    LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.LootFrame);
                }
                else
                {
                    var fmt = LittleEmpire2.MultilanguageMgr.GetMutiText("text_724");
                    fmt = fmt.Replace("{0}", (lootOpenValue + 1).ToString());
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(fmt);
                    DeactiveSomeFrame = false;
                }
                break;
            case 108: //车队护送
                var User7 = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
                // The open level comes from the level-0 upgrade config of the farm, the building
                // whose menu starts the escort too. The player also needs to own one; otherwise
                // text_1715 is shown.
                var farmOpenLevel = LittleEmpire2.App.Game.ConfigureMgr.GetBuildingUpgradeConf((int)GlobalType.Farm, 0).userLevel;
                if (User7.ViewUser.level >= farmOpenLevel)
                {
                    var building = User7.ViewUser.buildings.Find(e => e.type == (int)GlobalType.Farm);
                    if (building != null)
                    {
                        // The escort starts with a request rather than a frame, and the panel
                        // still closes afterwards.
                        LittleEmpire2.GameLogic.HttpMsgSender.HttpChickenRunSender.SendChickenRunEscort();
                    }
                    else
                    {
                        LittleEmpire2.GameLogic.UI.UICommon.ShowToast(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1715"));
                        DeactiveSomeFrame = false;
                    }
                }
                else
                {
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(String.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_424"), farmOpenLevel + 1));
                    DeactiveSomeFrame = false;
                }
                break;
            case 109: //建筑加速
                var User8 = (LittleEmpire2.App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser);
                // The gate level comes from the level-0 upgrade config of the hero altar.
                var altarOpenLevel = LittleEmpire2.App.Game.ConfigureMgr.GetBuildingUpgradeConf((int)GlobalType.HeroAltar, 0).userLevel;
                if (User8.ViewUser.level >= altarOpenLevel)
                {
                    // Collects all altars the user owns; with none, a toast is shown and the panel
                    // stays open.
                    var buildingList = User8.ViewUser.buildings.FindAll(e => e.type == (int)GlobalType.HeroAltar);
                    if (buildingList != null && buildingList.Count > 0)
                    {
                        // An altar in its normal state (BuildingStatus.Normal) with no time left is
                        // preferred. Failing that, any altar not yet finished is used. The
                        // indicator is added to whichever one is found. If neither kind exists,
                        // nothing is marked but the event panel still closes.
                        var finishedBuilding = buildingList.Find(e => e.status == LittleEmpire2.Core.SConstants.BuildingStatus.Normal && e.timeLeft == 0);
                        if (finishedBuilding != null)
                        {
                            // The altar's scene object is found by the building's server key, and
                            // the indicator is added to its game object.
                            var altar = LittleEmpire2.App.Game.LogicSceneMgr.GetObjByServerId(finishedBuilding.key);
                            altar.Go.AddComponent<LittleEmpire2.GameLogic.LogicObjs.Building.BuildingIndicator>();
                        }
                        else
                        {
                            finishedBuilding = buildingList.Find(e => e.status != LittleEmpire2.Core.SConstants.BuildingStatus.Normal);
                            if (finishedBuilding != null)
                            {
                                var altar = LittleEmpire2.App.Game.LogicSceneMgr.GetObjByServerId(finishedBuilding.key);
                                altar.Go.AddComponent<LittleEmpire2.GameLogic.LogicObjs.Building.BuildingIndicator>();
                            }
                        }
                    }
                    else
                    {
                        LittleEmpire2.GameLogic.UI.UICommon.ShowToast(LittleEmpire2.MultilanguageMgr.GetMutiText("text_1989"));
                        DeactiveSomeFrame = false;
                    }
                }
                else
                {
                    LittleEmpire2.GameLogic.UI.UICommon.ShowToast(String.Format(LittleEmpire2.MultilanguageMgr.GetMutiText("text_424"), altarOpenLevel + 1));
                    DeactiveSomeFrame = false;
                }
                break;
            default:
                break;
        }

        // Closes the event panel for any link up to 1000 whose jump was not refused, passing false
        // as the second argument.
        if (DeactiveSomeFrame)
        {
            LittleEmpire2.App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ServerPartyFrame, false);
        }
    }

    /// <summary>
    /// Runs before Start and before any RefreshUI call, so the copied references are in place when
    /// the row is first filled.
    /// </summary>
    void Awake()
    {
        // For hotfix framework
        XDataServerPartyTaskItem data = GetComponent<XDataServerPartyTaskItem>();
        if (data != null)
        {
            // The data component's enabled flag also decides whether this behaviour is enabled.
            this.enabled = data.enabled;
            RewardGrid = data.RewardGrid;
            RewardItem = data.RewardItem;
            Desc = data.Desc;
            Progress = data.Progress;
            ButtonText = data.ButtonText;
            SelectedMask = data.SelectedMask;
            ButtonObject = data.ButtonObject;
            FinishMask = data.FinishMask;
        }
    }
}
