/*
 * Drives one row of the points exchange shop. InitiateByData reads a PBActivityRuleConf in which
 * value3 holds the reward triple, value2 the cost and value4 the purchase limit. It subtracts the
 * count already bought, found in the user's EXCHANGE_POINT_LIST activity entry whose key equals
 * the rule id. On success, OnBuyItem's reward request updates IntegralShopUIFrame's remaining
 * score and asks that frame to refresh from this rule. It also shows any rewards in
 * ReceiveRewardFrame, refreshes ActivityFrame and rewrites the remaining-purchases label; the
 * failure callback does nothing.
 */
using UnityEngine;
using LittleEmpire2;
using System;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;
using view;
using userconfigs;
using rpc;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.UI;
public class IntegralShopItem : MonoBehaviour
{
    public GameObject RewardItem;
    public UILabel LeftBuyTimes;
    public UILabel Cost;
    public GameObject BuyBtn;

    private PBActivityRuleConf conf;

    private int gid;
    private int level;
    private int count;
    // Use this for initialization
    void Start()
    {
    }

    public void OnBuyItem()
    {
        LittleEmpire2.GameLogic.HttpMsgSender.HttpActivitySender.SendGetActivityReward(conf.activityId, (int)conf.id, (PBBaseMessage req, PBBaseMessage resp) =>
        {
            var ExchangeResp = resp.getActivityReward;
            var DSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            PBViewUserActivity activity = DSys.GetActivity((int)PBActivityConf.PBActivityType.EXCHANGE_POINT_LIST);

            // The activity is fetched inside the callback, so value2 and the entries are read when
            // the response arrives, not when the request was sent.
            IntegralShopUIFrame.Instance.CurrentUserLeftScore = activity.value2;
            IntegralShopUIFrame.Instance.CallWapperFunction("RefreshByStartRule", (int)conf.id);

            if (ExchangeResp.response.reward.Count > 0)
            {
                ReceiveRewardFrame rewardForm = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                rewardForm.Rewards = ExchangeResp.response.reward;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
            }

            //活动和领取奖励的都刷新一次UI
            ActivityFrame.Instance.CallWapperFunction("RefreshScoreLotteryPoint", null);

            var entry = activity.data.entry.Find(e => long.Parse(e.key) == conf.id);
            
            if (entry != null)
            {
                // Remaining purchases are the limit minus the bought count: value4 "5" with
                // valueInt 2 shows "3". With no entry, the full limit is shown.
                LeftBuyTimes.text = ((Int32.Parse(conf.value4)) - (entry.valueInt)).ToString();
            }
            else
            {
                LeftBuyTimes.text = conf.value4;
            }

        }, (req, resp) => { });



    }

    private void InitiateByData(object data)
    {
        conf = (PBActivityRuleConf)data;

        string[] reward = conf.value3.Split(',');
        gid = Int32.Parse(reward[0]);
        level = Int32.Parse(reward[1]);
        count = Int32.Parse(reward[2]);

        Cost.text = conf.value2;

        DataSysUser DSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBViewUserActivity activity = DSys.GetActivity((int)PBActivityConf.PBActivityType.EXCHANGE_POINT_LIST);
        var entry = activity.data.entry.Find(e => long.Parse(e.key) == conf.id);
        int leftBuyTime = Int32.Parse(conf.value4);
        if (entry != null)
        {
            leftBuyTime = Int32.Parse(conf.value4) - (entry.valueInt);
            LeftBuyTimes.text = ((Int32.Parse(conf.value4)) - (entry.valueInt)).ToString();
        }
        else
        {
            LeftBuyTimes.text = (Int32.Parse(conf.value4)).ToString();
        }

        // The buy button shows only when purchases are left and the score is at least the cost:
        // cost 100 with score 100 shows it, and score 99 hides it.
        BuyBtn.SetActive(leftBuyTime > 0 && !(IntegralShopUIFrame.Instance.CurrentUserLeftScore < Int32.Parse(conf.value2)));

      

        // The parsed triple is stored as gid, level, count but passed as gid, count, level.
        RewardItem.GetComponent<VipRewardItem>().InitVipRewardInfo(gid, count, level, String.Empty);
    }

    void Awake()
    {
        XDataIntegralShopItem _dataBase = this.GetComponent<XDataIntegralShopItem>();
        if (_dataBase != null)
        {
            this.enabled = _dataBase.enabled;
            this.RewardItem = _dataBase.RewardItem;
            this.LeftBuyTimes = _dataBase.LeftBuyTimes;
            this.Cost = _dataBase.Cost;
            this.BuyBtn = _dataBase.BuyBtn;
        }
    }
}
