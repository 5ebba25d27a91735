/*
 * Sends activity- and event-related requests and applies their replies to game state and UI. Each
 * method builds a typed message through HttpMessageBuilder, fills its request, attaches it to a
 * PBBaseMessage under the matching action, and sends it through App.HttpManager with an
 * HttpCallback. Random-event replies feed the battle flow: the prepare reply starts a 3D battle
 * from a playback, and the fight reply fills BattleResultFrame's static state before raising
 * Battle3DState.BattleResultMessageBack. The charge and invite-code methods read the ACT_NORMAL
 * activity from the DS_USER data system for their activity id. The remaining methods forward
 * replies to caller callbacks or refresh frames that are open.
 */
using LBE;
using LBE.Data;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Network.Http;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    /// <summary>
    /// Holds no state; every member is static and each call sends one request.
    /// </summary>
    public class HttpActivitySender
    {
        public static void RandomEventGetRewardsMessage()
        {
            PBRandomEventGetRewardsMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBRandomEventGetRewardsMessage>();
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.randomEventGetRewards;
            message.randomEventGetRewards = build;
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                // The chest is shown only if RandomEventFrame is still open when the reply arrives. If
                // the player closed it, the rewards are not shown here.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RandomEventFrame))
                {
                    // The rewards list from the reply is passed by name to the frame's wrapped
                    // PrepareChestShow function.
                    RandomEventFrame.Instance.CallWapperFunction("PrepareChestShow", resp.randomEventGetRewards.response.rewards);
                }
            }, true));
            Logger.Log("RandomEventGetRewardsMessage:");
        }

        public static void RandomEventEnemyFightMessage(PlaybackData playback, BattleResult result)
        {
            PBRandomEventEnemyFightMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBRandomEventEnemyFightMessage>();
            build.request.playback = playback;
            // Only the win flag is taken from the BattleResult; the playback is sent as given.
            build.request.isLeftWin = result.IsLeftWin;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.randomEventEnemyFight;
            message.randomEventEnemyFight = build;
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                PBRandomEventEnemyFightMessage response = resp.randomEventEnemyFight;
                // If the reply has no summary, Summary keeps the values from the previous battle
                // and only an error is logged.
                if (response.response.summary != null)
                {
                    BattleResultFrame.Summary.leftWin = response.response.summary.leftWin;
                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                    BattleResultFrame.Summary.leftWarriorDead.AddRange(response.response.summary.leftWarriorDead);
                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                    BattleResultFrame.Summary.rightWarriorDead.AddRange(response.response.summary.rightWarriorDead);
                }
                else
                {
                    Logger.LogError("No Summary");
                }
                // Rewards are flattened into one list with three values per reward, in the order
                // type, count, level. Two rewards give six entries, and an empty reward list
                // leaves it empty.
                BattleResultFrame.rewards.Clear();
                foreach (PBViewReward reward in response.response.reward)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                }
                // Cleared with nothing added, so no hero level-ups from an earlier battle remain
                // for this one.
                BattleResultFrame.heroLevelUps.Clear();
                BattleResultFrame.Instance.tempOppName = response.response.oppName;
                BattleResultFrame.Instance.tempOppIcon = response.response.oppIcon;
                // Raised last, after every BattleResultFrame field above has been written from
                // this reply.
                Battle3DState.BattleResultMessageBack = true;
            }, true));
            Logger.Log("RandomEventEnemyFightMessage:");
        }

        public static void RandomEventEnemyPrepareMessage()
        {
            PBRandomEventEnemyPrepareMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBRandomEventEnemyPrepareMessage>();
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.randomEventEnemyPrepare;
            message.randomEventEnemyPrepare = build;
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                PBRandomEventEnemyPrepareMessage response = resp.randomEventEnemyPrepare;
                PlaybackData playback = response.response.playback;
                // The single playback is wrapped in a one-element array, and the battle type is
                // fixed to eRandomAttack.
                Battle3DState.TryFadeinBattle(EBattle3DType.eRandomAttack, new PlaybackData[] { playback });
            }, true));
            Logger.Log("RandomEventEnemyPrepareMessage:");
        }

        public static void SendBuyActivityPackage(int activityID, int ruleID, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBBuyActivityPackageMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBBuyActivityPackageMessage>();
            build.request.activityId = activityID;
            build.request.ruleId = ruleID;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.buyActivityPackage;
            message.buyActivityPackage = build;
            // The reply is forwarded unchanged, and a null successCallback makes it a no-op. No
            // error delegate is given here.
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                if (successCallback != null)
                {
                    successCallback(req, resp);
                }
            }, true));
        }

        /// <summary>
        /// Sends the charge reward claim with the ACT_NORMAL activity id, the subType, and any utk
        /// and cid values parsed from the cached channel token.
        /// </summary>
        public static void SendCompletePhoneChargeActivityMessage(int subType, GameObject button)
        {
            PBChargeGetRewardMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBChargeGetRewardMessage>();
            DataSysUser data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // The activity is looked up under ACT_NORMAL and dereferenced without a null check, unlike
            // UseActivationCode. A null result throws before anything is sent.
            PBViewUserActivity viewUserActivity = data.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.ACT_NORMAL);
            build.request.activityId = viewUserActivity.activityId;
            build.request.subType = subType;
            // cachedChannelToken is split on commas, and each non-empty piece is read as a quoted
            // key followed by a quoted value.
            string[] cachedChannelTokenArray = ChannelLoginController.Instance.cachedChannelToken.Split(new char[] { ',' });
            Logger.Log("cachedChannelToken received");
            foreach (string cachedChannelToken in cachedChannelTokenArray)
            {
                if (!string.IsNullOrEmpty(cachedChannelToken))
                {
                    // The key is the text between the first and second quote; for a piece
                    // "utk":"abc" this gives utk.
                    string key = cachedChannelToken.Substring(cachedChannelToken.IndexOf('"') + 1);
                    key = key.Substring(0, key.IndexOf('"'));
                    // The value skips past the first three quotes and stops at the fourth. For
                    // "utk":"abc" the steps give utk":"abc", then :"abc", then abc", then abc.
                    string value = cachedChannelToken.Substring(cachedChannelToken.IndexOf('"') + 1);
                    value = value.Substring(value.IndexOf('"') + 1);
                    value = value.Substring(value.IndexOf('"') + 1);
                    value = value.Substring(0, value.IndexOf('"'));
                    // Keys are matched with Contains rather than equality, and utk is tested
                    // before cid. Pieces matching neither are ignored.
                    if (key.Contains("utk"))
                    {
                        build.request.taiqiToken = value;
                        Logger.Log("taiqiToken set");
                    }
                    else if (key.Contains("cid"))
                    {
                        build.request.taiqiChannelId = value;
                        Logger.Log("taiqiChannelId:" + value);
                    }
                }
            }
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.chargeGetReward;
            message.chargeGetReward = build;
            // Only the first delegate acts. The second is empty, so on failure the button stays
            // visible and nothing is shown.
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                // On success the button is hidden and a dialog with text_1487 is shown, whose
                // confirm handler does nothing.
                button.SetActive(false);
                UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1487"), delegate (bool confirm) {
                }, true);
            }, delegate (PBBaseMessage req, PBBaseMessage resp) {
            }, true));
            // Logs the activity id read from ACT_NORMAL, not any id supplied by a caller.
            Logger.Log("SendCompletePhoneChargeActivityMessage,id:" + viewUserActivity.activityId);
        }

        /// <summary>
        /// The activityID parameter is not used. The id is always taken from the ACT_NORMAL activity.
        /// </summary>
        public static void GetSelfActivationCode(int activityID)
        {
            PBChargeGetSelfInviteCodeMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBChargeGetSelfInviteCodeMessage>();
            DataSysUser data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // The ACT_NORMAL activity must exist, since its id is read directly with no check.
            PBViewUserActivity viewUserActivity = data.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.ACT_NORMAL);
            build.request.activityId = viewUserActivity.activityId;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.chargeGetSelfInviteCode;
            message.chargeGetSelfInviteCode = build;
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                PBChargeGetSelfInviteCodeMessage inviteCodeMsg = resp.chargeGetSelfInviteCode;
                // The invite code from the reply is inserted into the text_1502 format string, and
                // the result is passed to LaunchWeiXin.
                ChannelDockingManager.Instance.LaunchWeiXin(string.Format(MultilanguageMgr.GetMutiText("text_1502"), inviteCodeMsg.response.inviteCode));
            }, true));
        }

        public static void UseActivationCode(string code)
        {
            PBChargeSetInviteCodeMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBChargeSetInviteCodeMessage>();
            DataSysUser data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            PBViewUserActivity viewUserActivity = data.GetActivity((int)userconfigs.PBActivityConf.PBActivityType.ACT_NORMAL);
            // Without the ACT_NORMAL activity nothing is sent and the code is silently dropped.
            if (viewUserActivity != null)
            {
                build.request.activityId = viewUserActivity.activityId;
                build.request.inviteCode = code;
                PBBaseMessage message = new PBBaseMessage();
                message.action = PBBaseMessage.Action.chargeSetInviteCode;
                message.chargeSetInviteCode = build;
                App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                    // On success the code entry frame is closed first and a toast confirms. The
                    // activity list is refreshed only if ActivityFrame is open.
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ActivationCodeFrame, false);
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1524"), 0f);
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityFrame))
                    {
                        ActivityFrame.Instance.Refresh();
                    }
                }, true));
                Logger.Log("UseActivationCode:" + code);
            }
        }

        /// <summary>
        /// Claims a server party task reward by taskGid; the body of the reply is not read.
        /// </summary>
        public static void GetServerPartyTaskReward(int taskGid)
        {
            PBGetNewerTaskRewardMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetNewerTaskRewardMessage>();
            build.request.taskGid = taskGid;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.getNewerTaskReward;
            message.getNewerTaskReward = build;
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                // Reward display depends on ServerPartyFrame being open. If it is closed, the reward is
                // still claimed but nothing is shown.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ServerPartyFrame))
                {
                    ServerPartyFrame.Instance.CallWapperFunction("RefreshUI", null);
                    // Rewards are rebuilt from the local task config for taskGid, not read from
                    // the reply. A missing config shows nothing.
                    config.PBNewerTaskConf serverPartyTaskConf = App.Game.ConfigureMgr.GetServerPartyTaskConf(taskGid);
                    if (serverPartyTaskConf != null)
                    {
                        List<PBViewReward> rewards = new List<PBViewReward>();
                        // Each config reward is copied field by field into a PBViewReward, the
                        // type the reward frame's Rewards list holds.
                        foreach (config.PBConfReward reward in serverPartyTaskConf.rewards)
                        {
                            PBViewReward item = new PBViewReward();
                            item.type = reward.type;
                            item.count = reward.count;
                            item.level = reward.level;
                            rewards.Add(item);
                        }
                        if (rewards.Count > 0)
                        {
                            // Rewards are assigned before the frame is activated. A config with no
                            // rewards never opens it.
                            ReceiveRewardFrame frame = (ReceiveRewardFrame) App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                            frame.Rewards = rewards;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
                        }
                    }
                }
            }, true));
            Logger.Log("GetServerPartyTaskReward:" + taskGid);
        }

        public static void SendGetActivityReward(int activityID, int ruleId, Action<PBBaseMessage, PBBaseMessage> successCallback, Action<PBBaseMessage, PBBaseMessage> errorCallback)
        {
            PBGetActivityRewardMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetActivityRewardMessage>();
            build.request.activityId = activityID;
            // The rule id travels in the request's generic valueInt field.
            build.request.valueInt = ruleId;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.getActivityReward;
            message.getActivityReward = build;
            // Success and failure are both forwarded unchanged, each only if its callback is
            // non-null.
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                if (successCallback != null)
                {
                    successCallback(req, resp);
                }
            }, delegate (PBBaseMessage req, PBBaseMessage resp) {
                if (errorCallback != null)
                {
                    errorCallback(req, resp);
                }
            }, true));
        }

        public static void SendGetScoreExchangeRankList(int activityID, Action<PBBaseMessage, PBBaseMessage> successCallback)
        {
            PBGetActivityRankMessage build = HttpMessageBuilder.Instance.BuildCommonMessage<PBGetActivityRankMessage>();
            // Only the activity id is sent; reading the rank list from the reply is left to
            // successCallback.
            build.request.activityId = activityID;
            PBBaseMessage message = new PBBaseMessage();
            message.action = PBBaseMessage.Action.getActivityRank;
            message.getActivityRank = build;
            App.HttpManager.SendMessage(message, new HttpCallback(delegate (PBBaseMessage req, PBBaseMessage resp) {
                if (successCallback != null)
                {
                    successCallback(req, resp);
                }
            }, true));
        }
    }
}
