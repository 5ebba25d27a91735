/*
 * Shows the preparation screen for a chicken run: the open window, remaining runs, refresh cost
 * and the reward list, all read from PrepareView in the chicken run data system. StartChooseing
 * starts a highlight animation that Update steps through HighlightMask, fast at first and then
 * slower, until it stops on the quality in PrepareView and fills in the rewards. curIndex,
 * tarIndex, changeCount, totalChangeCount, gap and timer carry that animation between frames.
 * While IsChooseingChicken is set, the close, invite, formation, change and start handlers return
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;
using rpc;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.GameState;
using config;
using view;
using System.Linq;

public class ChickenRunStartFrameWrapper : MonoBehaviour
{
    public UIGrid RewardGrid;
    public GameObject RewardItem;
    public UILabel LeftCount;
    public UILabel CostMojo;

    public GameObject[] HighlightMask;
    /// <summary>
    /// True while the highlight animation runs; Update clears it when the animation lands on the
    /// target.
    /// </summary>
    public bool IsChooseingChicken = false;

    public UILabel OpenTimeDesc;
    public UILabel LeftLootCount;
    
    /// <summary>
    /// curIndex is the highlighted slot, tarIndex the slot to stop on, changeCount the steps taken,
    /// and totalChangeCount the step at which the animation stops, fixed once changeCount reaches
    /// 25.
    /// </summary>
    private int curIndex;
    private int tarIndex;
    private float gap;
    private float timer;
    private int changeCount;
    private int totalChangeCount;

    /// <summary>
    /// Resets the step count and timer and reads the target quality, then calls InitUI with
    /// IsChooseingChicken already set, so InitUI leaves the highlight and rewards for Update to
    /// fill when the animation ends. curIndex is not reset, so the animation starts from the slot
    /// last shown.
    /// </summary>
    void StartChooseing()
    {
        changeCount = 0;
        timer = 0.0f;
        gap = 0.1f;
        IsChooseingChicken = true;
        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        tarIndex = data.PrepareView.quality;
        InitUI();
    }



    /// <summary>
    /// Moves the highlight one slot forward and wraps past the last mask back to 0.
    /// </summary>
    void ChooseNext()
    {
        curIndex++;
        if (curIndex >= HighlightMask.Length)
        {
            curIndex = 0;
        }
        SetHighlightChick(curIndex);
    }

    /// <summary>
    /// Looks up the reward config for the player's level and shows the rewards of the given quality
    /// index in the reward frame. ToDictionary throws on duplicate levels, and the lookup throws
    /// when the level has no entry.
    /// </summary>
    void ShowReward(int index)
    {
        DataSysUser us = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        Dictionary<int, PBChickenRunLevelConf> configDic = App.Game.ConfigureMgr.Cfg.chickenRunLevelConf.ToDictionary(conf => conf.level);
        PBChickenRunLevelConf GetrewardConf = configDic[us.ViewUser.level];
        List<int> rewardStrList = GetrewardConf.qualityRewards[index].rewardInfo;
        List<PBViewReward> rewards = new List<PBViewReward>();
        // rewardInfo is a flat list of type and count pairs, so [a, 5, b, 2] becomes two rewards;
        // the list is expected to have an even length.
        for (int i = 0; i < rewardStrList.Count; i += 2)
        {
            PBViewReward r = new PBViewReward();
            r.type = rewardStrList[i];
            r.count = rewardStrList[i + 1];
            rewards.Add(r);
        }
        // Rewards are set before the frame is activated, and the title after.
        ReceiveRewardFrame rewardF = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
        rewardF.Rewards = rewards;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
        rewardF.SetTitle(MultilanguageMgr.GetMutiText("text_1617"));

    }

    private void ShowDescInfo()
    {
        string infoText = MultilanguageMgr.GetMutiText("text_1718").Replace(@"\n", "\n");
        DescriptionDialogFrame.Instance.ShowDescriptionDialog(infoText, string.Empty);
    }
    void Update()
    {
        if (IsChooseingChicken)
        {

            // Steps 0 to 19 wait 0.02 between moves and steps 20 to 24 wait 0.05; from step 25 on
            // the gap stays 0.1.
            if (changeCount < 20)
            {
                gap = 0.02f;
            }
            else if (changeCount < 25)
            {
                gap = 0.05f;
            }
            else if (changeCount == 25)
            {
                gap = 0.1f;

                // At step 25 the remaining distance to the target is counted forward with
                // wrap-around. With 5 masks, curIndex 3 and tarIndex 1 it is 5 - 3 + 1 = 3, so the
                // stop step becomes 28 and the last three moves land on 4, 0 and 1. A distance of
                // 0 becomes a full lap of 5, giving 30.
                if (tarIndex >= curIndex)
                {
                    totalChangeCount = tarIndex - curIndex;
                }
                else
                {
                    totalChangeCount = HighlightMask.Length - curIndex + tarIndex;
                }

                if (totalChangeCount == 0)
                {
                    totalChangeCount = HighlightMask.Length;
                }

                totalChangeCount += changeCount;
            }
            else if(changeCount >= totalChangeCount)
            {
                // Reached only after step 25, when the stop step is already set; it pins the
                // highlight to the server quality and shows its rewards.
                DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
                SetHighlightChick(data.PrepareView.quality);
                RefreshReward();
                IsChooseingChicken = false;
                return;
            }


            // The timer is reset to zero rather than reduced by the gap, so at most one step
            // happens per frame and a long frame does not catch up.
            timer += Time.deltaTime;
            if(timer > gap)
            {
                timer = 0.0f;
                changeCount++;
                ChooseNext();
            }
        }
    }


    private void InitUI()
    {
        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        // Shows the prepare window in local time with two-digit hours and minutes.
        OpenTimeDesc.text = string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.startTime).ToLocalTime().Hour) + ":"
            + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.startTime).ToLocalTime().Minute)
            + " - " + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.endTime).ToLocalTime().Hour) + ":"
            + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.endTime).ToLocalTime().Minute);

        LeftCount.text = data.PrepareView.remainCount.ToString();
        // The highlight and curIndex are set here only when no animation runs; during one, Update
        // owns them.
        if (!IsChooseingChicken)
        {
            SetHighlightChick(data.PrepareView.quality);
            curIndex = data.PrepareView.quality;
        }

        CostMojo.text = data.PrepareView.refreshCost.ToString();
       
        // Old reward items are cleared from the grid before any new ones are added.
        Radical.DeactivateChildren(RewardGrid.transform);
        NGUITools.DestroyChildren(RewardGrid.transform);

        if (!IsChooseingChicken)
        {
            RefreshReward();
        }        
    }

    void RefreshReward()
    {
        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        // PrepareView.rewards is a flat list of id and count pairs. The sprite is chosen by
        // matching the id against GlobalType values, and an item id takes its icon from the item
        // config, overriding earlier choices; an id matching none keeps the template's sprite.
        for (int i = 0; i < data.PrepareView.rewards.Count; i += 2)
        {
            GameObject go = Instantiate(RewardItem);
            go.SetActive(true);
            int rewardId = data.PrepareView.rewards[i];
            int rewardCount = data.PrepareView.rewards[i + 1];

            if (rewardId == (int)GlobalType.Gold)
            {
                go.GetComponent<UISprite>().spriteName = "icon_gold";
            }

            if (rewardId == (int)GlobalType.PlayerXP)
            {
                go.GetComponent<UISprite>().spriteName = "icon_fatigue";
            }

            if (rewardId == (int)GlobalType.Mojo || rewardId == (int)GlobalType.BindMojo)
            {
                go.GetComponent<UISprite>().spriteName = "icon_mojo";
            }

            if (((GlobalType)rewardId).IsItem())
            {
                go.GetComponent<UISprite>().spriteName = App.Game.ConfigureMgr.GetItemConf(rewardId).icon;
            }

            // The first child of the reward item holds the count label.
            go.transform.GetChild(0).GetComponent<UILabel>().text = rewardCount.ToString();
            go.transform.parent = RewardGrid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector2.zero;
        }

        // Asks the NGUI grid to lay out the newly added items.
        RewardGrid.repositionNow = true;
    }

    /// <summary>
    /// Turns on only the mask at index; an index outside the array turns all masks off.
    /// </summary>
    void SetHighlightChick(int index)
    {
        for (int i = 0; i < HighlightMask.Length; i++ )
        {
            HighlightMask[i].SetActive(i == index);
        }
    }

    void CloseUI()
    {
        if (IsChooseingChicken)
        {
            return;
        }
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenRunStartFrame);
    }

    /// <summary>
    /// Opens the invite frame only while the run is open and runs remain; when the run is closed it
    /// shows the open window instead.
    /// </summary>
    void InviteFriend()
    {
        if (IsChooseingChicken)
        {
            return;
        }
        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        if (data.IsRunOpen)
        { 
            //if remain count
            if (data.PrepareView.remainCount > 0)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ChickRunInviteFriendFrame);
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1658"), 0.0f);
            }
        }
        else
        { 
            string dateStr = string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.startTime).ToLocalTime().Hour)
                    + ":" + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.startTime).ToLocalTime().Minute)
                    + " - " + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.endTime).ToLocalTime().Hour)
                    + ":" + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.endTime).ToLocalTime().Minute);
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1710"), dateStr), 0.0f);
        }

    }
    void PortectFormation()
    {
        if(IsChooseingChicken)
        {
            return;
        }

        // The current frame is pushed before the hero prepare frame opens; on confirm, the
        // callback enters the chicken run embattle battle state.
        App.Game.GUIFrameMgr.PushStoreFrame();
        FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
        {
            Battle3DState.EnterBattle(EBattle3DType.eChickRunEmbattle, null, true);
        }, FightHeroPrepareFrame.EPrepareType.eChickenDefence);
    }

    void ChangeChicken()
    {
        if (IsChooseingChicken)
        {
            return;
        }

        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        // The end time is converted to local time before comparing with DateTime.Now, so both
        // sides use the same clock; once it has passed, no refresh is offered.
        DateTime endTime = SysUtil.ServerLongToDateTime(data.PrepareView.endTime);
        if (DateTime.Now > endTime.ToLocalTime())
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1576"), 0.0f);
            return;
        }

        // A refresh needs a remaining count above zero and enough mojo for refreshCost. Lacking
        // mojo hands over to the shop's handler, and only the dialog's confirm sends the refresh
        // request.
        if (data.PrepareView.remainCount > 0)
        {
            if (!ShopFrame.Instance.HasEnoughMojo(data.PrepareView.refreshCost))
            {
                ShopFrame.Instance.DealInsufficientMojo();
                return;
            }

            UICommon.ShowCommonDlg(string.Format(MultilanguageMgr.GetMutiText("text_1662"), data.PrepareView.refreshCost.ToString()),
                false, string.Empty, string.Empty, string.Empty, string.Empty, MultilanguageMgr.GetMutiText("text_13"), MultilanguageMgr.GetMutiText("text_98"), string.Empty, null, () =>
            {
                HttpChickenRunSender.SendChickenRunRefresh();
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);

            }, () =>
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame);
            });
        }
        else
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1658"), 0.0f);
        }
    }

    void StartProtect()
    {
        if (IsChooseingChicken)
        {
            return;
        }
        DataSysChickenRun data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
        // Opening the map needs the run open, runs remaining and a saved protect formation; each
        // failed check shows its own toast.
        if (data.IsRunOpen)
        {
            //if remain count
            if (data.PrepareView.remainCount > 0)
            { 
                DataSysFormantion dataFormation = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION) as DataSysFormantion;
                PBViewLayout sourceLayout = dataFormation.GetChickenProtectFormation();
                if (null == sourceLayout)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1614"), 0.0f);
                }
                else
                {
                    ChickenRunMapFrame.Instance.OpenFrame(0);
                }          
            }
            else
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1658"), 0.0f);
            }
        }
        else
        {
            string dateStr = string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.startTime).ToLocalTime().Hour)
                    + ":" + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.startTime).ToLocalTime().Minute)
                    + " - " + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.endTime).ToLocalTime().Hour)
                    + ":" + string.Format("{0:D2}", SysUtil.ServerLongToDateTime(data.PrepareView.endTime).ToLocalTime().Minute);
            UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1710"), dateStr), 0.0f);
        }
    }


    /// <summary>
    /// Copies the enabled state and the scene references from an XDataChickenRunStartFrameWrapper
    /// on the same object, if there is one.
    /// </summary>
    private void Awake()
    {
        XDataChickenRunStartFrameWrapper script = GetComponent<XDataChickenRunStartFrameWrapper>();
        if (script != null)
        {
            this.enabled = script.enabled;
            RewardItem = script.RewardItem;
            RewardGrid = script.RewardGrid;
            LeftCount = script.LeftCount;
            HighlightMask = script.HighlightMask;
            CostMojo = script.CostMojo;
            OpenTimeDesc = script.OpenTimeDesc;
            LeftLootCount = script.LeftLootCount;
        }
    }
}
