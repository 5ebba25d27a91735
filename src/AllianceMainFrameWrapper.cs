/*
 * Fills the alliance main frame from the current user's alliance data in DataSysUser: header
 * labels, icon, description, member list and applicant badges. InitAllianceInformation sets the
 * labels, picks which controls the player's title unlocks, refreshes the applicant counts and
 * feeds the sorted member list to an InfiniteListPopulator. CheckAllianceSing sends the edited
 * description back only for the leader, and only when it changed. Awake copies references from the
 * XData component, adding a LotteryItem and a populator where the target objects lack one.
 */
using System;
using System.Collections;
using DataSysAlliance = LittleEmpire2.GameLogic.DataSystem.DataSysAlliance;
using DataSysMgr = LittleEmpire2.GameLogic.DataSystem.DataSysMgr;
using DataSysUser = LittleEmpire2.GameLogic.DataSystem.DataSysUser;
using HttpAllianceSender = LittleEmpire2.GameLogic.HttpMsgSender.HttpAllianceSender;
using IEnumerator = System.Collections.IEnumerator;
using InfiniteListPopulator = LittleEmpire2.Base.InfiniteList.InfiniteListPopulator;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;
using SysUtil = LittleEmpire2.Base.Util.SysUtil;
using UnityExtension = LittleEmpire2.UnityEx.GameObjectExtension;
using compareChain = LittleEmpire2.Base.Util.CompareChain<view.PBViewAllianceMember>;
using App = LittleEmpire2.App;
public class AllianceMainFrameWrapper : UnityEngine.MonoBehaviour
{
    public LotteryItem Icon;
    public UILabel AllianceName;
    public UILabel AlliancePeopleNum;
    public UILabel AllianceID;
    public UILabel AllianceVitality;
    public UILabel AlliancePoint;
    public UILabel ApplyNum;
    public UILabel ApplyNum2;
    public UIInput AllianceDesc;
    public UILabel AllianceRank;
    public UnityEngine.GameObject MemberItem;
    public UnityEngine.GameObject MailButton;
    public UnityEngine.GameObject ApplyButton2;
    public UnityEngine.GameObject ManagementButton;
    public UnityEngine.GameObject AllianceDescBack;
    public UnityEngine.GameObject AllianceMgrBord;
    public UnityEngine.GameObject ManageIndicator;
    public LittleEmpire2.Base.InfiniteList.InfiniteListPopulator listPopulator;

    /// <summary>
    /// Requires ViewUser.alliance to be set, since the applicant list is read directly from it.
    /// </summary>
    void RefreshApplyListNumer()
    {
        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER)as DataSysUser;
        int applicantCount = dataUser.ViewUser.alliance.applicant.Count;
        // Both badges and the manage indicator show only while at least one applicant is waiting;
        // a count of 0 hides all three.
        ApplyNum.gameObject.SetActive(0 != applicantCount);
        ApplyNum.text = applicantCount.ToString();
        ApplyNum2.gameObject.SetActive(0 != applicantCount);
        ApplyNum2.text = applicantCount.ToString();

        ManageIndicator.SetActive(0 != applicantCount);
    }

    public void OpenChooseIcon()
    {
        // The static open type is assigned before Active so the value is already in place when the
        // icon chooser frame opens.
        LittleEmpire2.GameLogic.UI.AllianceIconChooseFrame.OpenType = 1;
        App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.AllianceIconChooseFrame);
    }

    public void RefreshIcon()
    {
        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as DataSysUser;
        var allianceSimple = dataUser.ViewUser.alliance.allianceSimple;

        // Redraws only the icon from the stored gid and leaves the other labels untouched.
        Icon.RefreshItemByGid(allianceSimple.icon, 0);
    }

    void InitAllianceInformation ()
    {
        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER)as DataSysUser;
        var allianceSimple = dataUser.ViewUser.alliance.allianceSimple;

        Icon.RefreshItemByGid(allianceSimple.icon, 0);
        AllianceName.text = allianceSimple.allianceName;
        // Shows the member count against the cap; for example, 18 members with a cap of 30 reads
        // "18/30".
        AlliancePeopleNum.text = allianceSimple.memberCount + "/" + DataSysAlliance.AllianceMaxMember;
        AllianceDesc.text = allianceSimple.sign;
        AllianceRank.text = allianceSimple.rank.ToString();
        AllianceID.text = allianceSimple.key.ToString();
        AlliancePoint.text = allianceSimple.score.ToString();
        AllianceVitality.text = allianceSimple.vitality.ToString();

        // Precondition: the current user's id must be in the members list, because the found
        // entry's title decides which controls are shown.
        var myself = dataUser.ViewUser.alliance.members.Find(member => member.id == dataUser.ViewUser.userInfo.id);
        // The leader gets an editable description through both the input and its collider, the
        // mail and management buttons, and a clickable icon. A vice leader gets only the second
        // apply button, a clickable icon and the description background. Everyone else has all of
        // these hidden and the icon collider disabled. The last two branches leave
        // AllianceDesc.enabled as it was.
        if (myself.title == ((int)LittleEmpire2.GameLogic.AllianceTitle.LEADER))
        {
            AllianceDesc.enabled = true;
            AllianceDesc.GetComponent<UnityEngine.BoxCollider>().enabled = true;
            MailButton.SetActive(true);
            ManagementButton.SetActive(true);
            ApplyButton2.SetActive(false);
            Icon.GetComponent<UnityEngine.BoxCollider>().enabled = true;
            AllianceDescBack.SetActive(true);
        }
        else if(myself.title == ((int)LittleEmpire2.GameLogic.AllianceTitle.VICELEADER))
        {
            MailButton.SetActive(false);
            ManagementButton.SetActive(false);
            ApplyButton2.SetActive(true);
            Icon.GetComponent<UnityEngine.BoxCollider>().enabled = true;
            AllianceDescBack.SetActive(true);
        }
        else
        {
            MailButton.SetActive(false);
            ManagementButton.SetActive(false);
            ApplyButton2.SetActive(false);
            Icon.GetComponent<UnityEngine.BoxCollider>().enabled = false;
            AllianceDescBack.SetActive(false);
        }

        RefreshApplyListNumer();

        var items = new ArrayList();
        // Sorts the shared members list in place, so other readers of that list also see the new
        // order. The keys are title first, then level, then vitality; the bool flags set each
        // key's direction as CompareChain defines it.
        dataUser.ViewUser.alliance.members.Sort(new compareChain(false)
            .Add(item => item.title, false)
            .Add(item => item.level, true)
            .Add(item => item.vitality, true));

        foreach (var item in dataUser.ViewUser.alliance.members)
        {
            items.Add(item);
        }

        listPopulator.InitTableView(items, 0);
    }

    public void CheckAllianceSing ()
    {
        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as DataSysUser;

        // If the user has no alliance data, nothing is sent.
        if (dataUser.ViewUser.alliance != null
            && dataUser.ViewUser.alliance.allianceSimple != null)
        {
            var myself = dataUser.ViewUser.alliance.members.Find(member => member.id == dataUser.ViewUser.userInfo.id);
            if (myself != null
                && myself.title == ((int)LittleEmpire2.GameLogic.AllianceTitle.LEADER))
            {
                // Only a leader's edit is sent, and an unchanged description sends no request.
                if(!AllianceDesc.text.Equals(dataUser.ViewUser.alliance.allianceSimple.sign))
                    HttpAllianceSender.SendPBAllianceUpdateSignatureMessage(AllianceDesc.text);
            }
        }
    }

    public void ShowManagementBord(bool flag)
    {
        AllianceMgrBord.SetActive(flag);
    }

    void Awake()
    {
        XDataAllianceMainFrameWrapper xData = this.GetComponent<XDataAllianceMainFrameWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            // Reuses a LotteryItem already on the referenced object or adds one, so Icon refers to
            // a component on that object.
            if (xData.Icon != null)
            {
                Icon = xData.Icon.gameObject.GetComponent<LotteryItem>();
                if (Icon == null)
                {
                    Icon = xData.Icon.gameObject.AddComponent<LotteryItem>();
                }
            }
            AllianceName = xData.AllianceName;
            AlliancePeopleNum = xData.AlliancePeopleNum;
            AllianceID = xData.AllianceID;
            AlliancePoint = xData.AlliancePoint;
            AllianceVitality = xData.AllianceVitality;
            ApplyNum = xData.ApplyNum;
            AllianceDesc = xData.AllianceDesc;
            AllianceRank = xData.AllianceRank;
            MemberItem = xData.MemberItem;
            MailButton = xData.MailButton;
            ManagementButton = xData.ManagementButton;
            AllianceDescBack = xData.AllianceDescBack;
            AllianceMgrBord = xData.AllianceMgrBord;
            ApplyNum2 = xData.ApplyNum2;
            ApplyButton2 = xData.ApplyButton2;

            ManageIndicator = xData.ManageIndicator;

            if(xData.listPopulator != null)
            {
                listPopulator = xData.listPopulator.gameObject.GetComponent<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
                if(listPopulator == null)
                {
                    listPopulator = xData.listPopulator.gameObject.AddComponent<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
                }
            }

        }
    }

    public void OnAllianceReportButton()
    {
        App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.AllianceReportFrame);
    }
}
