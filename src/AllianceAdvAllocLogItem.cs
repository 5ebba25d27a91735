/*
 * Fills one row of the alliance reward distribution log. It shows the reward icon, a localized
 * line with the receiver's name and the distribution time, and a second line that names the
 * distributer or falls back to a fixed text. Awake takes the label references from a sibling XData
 * component, so it must run before InitiateByData.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;
using view;
using LittleEmpire2;

public class AllianceAdvAllocLogItem : MonoBehaviour {

    public UILabel InfoLabel;
    public UILabel AllocerLabel;
    private VipRewardItem RewardItem;
    
    void OnStart()
    {
    }

    public void InitiateByData(object obj)
    {
        RewardItem = GetComponentInChildren<VipRewardItem>();

        PBViewAllianceInstanceDropDistr args = (PBViewAllianceInstanceDropDistr)obj;
        DataSysUser dataUser = App.Game.DataSysMgr.DataSysUser;
        RewardItem.InitVipRewardInfo(args.gid, -1, 0);

        // The server time is converted to the device's local zone and then shown as year.month.day
        // hour:minute on a 24-hour clock.
        System.DateTime Date = SysUtil.ServerLongToDateTime(args.distTime);

        Date = Date.ToLocalTime();
        string dateStr = Date.ToString("yyyy.MM.dd HH:mm");

        string infoMsgArg = string.Format(MultilanguageMgr.GetMutiText("text_1681"), args.userName, dateStr);
        InfoLabel.text = infoMsgArg;
        // A null or empty distributer uses text_1682, which gets no name argument.
        if(args.distributer != null && args.distributer.Length > 0)
        {
            AllocerLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1683"), args.distributer );
        }
        else
        {
            AllocerLabel.text = MultilanguageMgr.GetMutiText("text_1682");
        }
    }
    private void Awake()
    {
        XDataAllianceAdvAllocLogItem xData = GetComponent<XDataAllianceAdvAllocLogItem>();
        if (xData != null)
        {
            enabled = xData.enabled;

            InfoLabel = xData.InfoLabel;
            AllocerLabel = xData.AllocerLabel;
        }
    }
}
