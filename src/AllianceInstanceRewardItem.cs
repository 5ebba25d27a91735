/*
 * Shows one alliance instance reward and its count. The leader sees a distribute button; everyone
 * else sees apply and detail buttons. For non-leaders, the apply button looks pressed when the
 * reward gid is in the player's allianceDrops list. If the player already holds an application,
 * applying first fetches the queue for that earlier reward. It then asks for confirmation, showing
 * both item names and the player's queue place. Detail and distribute pass the gid (and, for
 * detail, the count) to a frame singleton before activating that frame.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using config;
using view;
using rpc;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.Base.Util;

public class AllianceInstanceRewardItem : MonoBehaviour {

    public GameObject BtnApply;
    public GameObject ApplyNormalObj;
    public GameObject ApplyedObj;
    public UILabel ApplyLabel;
    public GameObject BtnDetail;
    public GameObject BtnDistribute;
    /// <summary>
    /// CurCount and CurGid are set by InitAllianceInstanceRewardItem and read by every button
    /// handler.
    /// </summary>
    public int CurCount;
    public int CurGid;

    void Start()
    {
    }
    public void InitAllianceInstanceRewardItem(int Count, int Gid, bool IsLeader = false)
    {
        CurCount = Count;
        CurGid = Gid;
        GetComponentInChildren<VipRewardItem>().InitVipRewardInfo(Gid, Count, 0);
        if (IsLeader)
        {
            BtnApply.SetActive(false);
            BtnDetail.SetActive(false);
            BtnDistribute.SetActive(true);
        }
        else
        {
            BtnApply.SetActive(true);
            BtnDetail.SetActive(true);
            BtnDistribute.SetActive(false);
            PBViewUser user = App.Game.DataSysMgr.DataSysUser.ViewUser;
            // FindIndex returns -1 when the player has not applied for this gid.
            int index = user.allianceDrops.FindIndex(e => e == Gid);
            if (index != -1)
            {
                SetApplyButtonPressed(true);
            }
            else
            {
                SetApplyButtonPressed(false);
            }
        }
        
    }
    void Update()
    {
    }
    void OnDetail()
    {
        AllianceInstanceRewardApplyListFrame.Instance.RewardGid = CurGid;
        AllianceInstanceRewardApplyListFrame.Instance.RewardCount = CurCount;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceInstanceRewardApplyFrame);
    }

    void OnApply()
    {
        PBViewUser user = App.Game.DataSysMgr.DataSysUser.ViewUser;
        // Only the first entry of allianceDrops is treated as the player's current application.
        if (user.allianceDrops.Count > 0)
        {
            int orgGid = user.allianceDrops[0];

            LittleEmpire2.GameLogic.HttpMsgSender.HttpAllianceSender.SendPBAllianceInstanceDropAppDetail(orgGid, (req, msg) =>
            {
                if (msg.allianceInstanceDropAppDetail.commonResponse.success)
                {
                    List<long> uidList = msg.allianceInstanceDropAppDetail.response.uid;
                    // index + 1 turns the zero-based queue position into a one-based place. If the
                    // player is missing from the list, FindIndex gives -1 and the place shows as
                    // 0.
                    int index = uidList.FindIndex(id => id == user.userInfo.id);
                    string argsMsg = string.Format(MultilanguageMgr.GetMutiText("text_1560"), GameLogicUtil.GetItemName(orgGid), GameLogicUtil.GetItemName(CurGid), index + 1);
                    // The new application is sent only after the player confirms. A failed detail
                    // request shows nothing.
                    UICommon.ShowCommonDlg(argsMsg, (confirm) =>
                    {
                        if (confirm)
                        {
                            ApplyRequest();
                        }
                    }, true);
                }
            });
        }
        else
        {
            ApplyRequest();
        }
    }

    /// <summary>
    /// Sends an application for CurGid. The reward frame is refreshed only on success and only when
    /// it is active; a failed reply has no visible effect.
    /// </summary>
    private void ApplyRequest()
    {
        LittleEmpire2.GameLogic.HttpMsgSender.HttpAllianceSender.SendPBAllianceInstanceDropApply(CurGid, (req, msg) =>
        {
            PBAllianceInstanceDropApply response = msg.allianceInstanceDropApply;
            if (response.commonResponse.success)
            {
                if (AllianceInstanceRewardFrame.Instance.IsActive)
                {
                    AllianceInstanceRewardFrame.Instance.RefreshUI();
                }
            }
        });
    }

    void OnDistribute()
    {
        AllianceAdvAllocMemberListFrame.Instance.RewardGid = CurGid;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceAdvAllocMemberListFrame);

    }

    /// <summary>
    /// Fetches the queue for CurGid to show the player's place. After confirmation it sends the
    /// same request as applying does, through ApplyRequest.
    /// </summary>
    public void OnCancelApply()
    {
        PBViewUser user = App.Game.DataSysMgr.DataSysUser.ViewUser;
        LittleEmpire2.GameLogic.HttpMsgSender.HttpAllianceSender.SendPBAllianceInstanceDropAppDetail(CurGid, (req, msg) =>
        {
            if (msg.allianceInstanceDropAppDetail.commonResponse.success)
            {
                List<long> uidList = msg.allianceInstanceDropAppDetail.response.uid;
                int index = uidList.FindIndex(id => id == user.userInfo.id);
                string argsMsg = string.Format(MultilanguageMgr.GetMutiText("text_1771"), GameLogicUtil.GetItemName(CurGid), index + 1);
                UICommon.ShowCommonDlg(argsMsg, (confirm) =>
                {
                    if (confirm)
                    {
                        ApplyRequest();
                    }
                }, true);
            }
        });
    }

    /// <summary>
    /// Swaps between the applied and the normal look; exactly one of the two objects is active
    /// afterwards.
    /// </summary>
    void SetApplyButtonPressed(bool flag)
    {
        ApplyedObj.SetActive(flag);
        ApplyNormalObj.SetActive(!flag);
        if (flag)
        {
            ApplyLabel.text = MultilanguageMgr.GetMutiText("text_1696");
        }
        else
        {
            ApplyLabel.text = MultilanguageMgr.GetMutiText("text_1625");
        }
    }
    void OnClick()
    {
    }
    /// <summary>
    /// CurCount and CurGid are not copied from the XData component; only the init method sets them.
    /// </summary>
    private void Awake()
    {
        XDataAllianceInstanceRewardItem xData = GetComponent<XDataAllianceInstanceRewardItem>();
        if (xData != null)
        {
            enabled = xData.enabled;

            BtnApply = xData.BtnApply;
            ApplyedObj = xData.ApplyedObj;
            ApplyLabel = xData.ApplyLabel;
            ApplyNormalObj = xData.ApplyNormalObj;
            BtnDetail = xData.BtnDetail;
            BtnDistribute = xData.BtnDistribute;
        }
    }
}
