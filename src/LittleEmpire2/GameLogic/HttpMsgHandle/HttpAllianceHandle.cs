/*
 * Static handlers for alliance server responses. Each handler checks its message's
 * commonResponse.success and does nothing else when that flag is false. On success, handlers copy
 * the payload into data systems or static fields of UI frames, then open, close or refresh GUI
 * frames. Refreshes mostly go through CallWapperFunction with a method-name string, and many run
 * only when the target frame is already active. Battle handlers fill static BattleResultFrame and
 * BattleMainFrame fields before caching or entering a battle playback.
 * AllianceWarMapMessageCallback is a one-shot hook that is cleared after it runs.
 */
using LittleEmpire2.GameLogic.DataSystem;using LittleEmpire2.GameLogic.GameState;using LittleEmpire2.GameLogic.UI;using System.Collections.Generic;using UnityEngine;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    class HttpAllianceHandle
    {
        /// <summary>
        /// One-shot hook. HandlePBAllianceWarMapMessage invokes it once on a successful war-map
        /// response and then sets it to null, so a caller must assign it again before each request
        /// that needs it.
        /// </summary>
        public static System.Action<rpc.PBAllianceWarMap> AllianceWarMapMessageCallback;

        #region Handle Alliance Logic
        /// <summary>
        /// A successful create closes the create frame and the apply-list frame before it opens the
        /// alliance main frame.
        /// </summary>
        public static void HandleAllianceCreateResponse(rpc.PBBaseMessage msg)
        {
            if (msg.allianceCreate.commonResponse.success) {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceCreateFrame, false);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceApplyListFrame, false);
                App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceMainFrame);
                Logger.Log("Alliance create success");
            }
        }
        public static void HandleAllianceSearchNameResponse(rpc.PBBaseMessage msg)
        {
            if (msg.allianceSearchName.commonResponse.success) {
                rpc.PBAllianceSearchNameMessage response = msg.allianceSearchName;
                // A successful search with a null response payload means no alliance matched the
                // name, and a toast is shown instead of the information frame.
                if (response.response != null)
                {
                    // find alliance by name
                    // show alliance information
                    AllianceInformationFrame.cachedAlliance = msg.allianceSearchName.response.alliance;                  
                    // cachedAlliance is set before the frame is activated, so the frame can read
                    // the found alliance when it opens.
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceInformationFrame);
                }
                else
                { 
                     // not found, show toast
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1205"), 0);
                }
                
            }
        }
        public static void HandleGetAllianceListByRankResponse(rpc.PBBaseMessage msg)
        {
            if (msg.allianceGetRank.commonResponse.success)
            {
                DataSysAlliance ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
                // The list is cleared even when the response carries no alliance data, so an empty
                // result leaves TempRankList empty and never keeps stale entries.
                ds.TempRankList.Clear();
                if (msg.allianceGetRank.response != null && msg.allianceGetRank.response.allianceData != null)
                    ds.TempRankList.AddRange(msg.allianceGetRank.response.allianceData);

                // The refresh target is chosen in order. The rank list frame is used if it is
                // active. Otherwise the alliance list frame is used if it is active. If neither is
                // active, the alliance list frame is opened.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RankListFrame))
                {
                    RankListFrame.Instance.CallWapperFunction("RefreshFromServer", null);
                }
                else
                {
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceListFrame))
                    {
                        AllianceListFrame.Instance.CallWapperFunction("RefreshAllianceByRank", null);
                    }
                    else
                    {
                        // AllianceListFrameWrapper.IngoreOnce is set before the frame is
                        // activated, so the wrapper sees the flag during that activation.
                        AllianceListFrameWrapper.IngoreOnce = true;
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceListFrame);
                    }
                }
               
            }
        }
        public static void HandleGetAllianceListByRandomResponse(rpc.PBBaseMessage msg)
        {
            if (msg.allianceRefresh.commonResponse.success)
            {
                DataSysAlliance ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
                // As in the rank handler, the random list is cleared first and filled only when
                // data is present.
                ds.TempRandomList.Clear();
                if (msg.allianceRefresh.response != null && msg.allianceRefresh.response.allianceData != null)
                    ds.TempRandomList.AddRange(msg.allianceRefresh.response.allianceData);

                // Here the refresh goes through AllianceListFrame.Instance with no check that the
                // frame is active.
                AllianceListFrame.Instance.CallWapperFunction("RefreshAllianceByRandom", null);
            }
        }
        public static void HandlePBAllianceRequestJoinMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceRequestJoin.commonResponse.success)
            {
                // After a join request, the information frame closes, and the list frame, if open,
                // refreshes the apply state of each entry.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceInformationFrame, false);

                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceListFrame))
                {
                    AllianceListFrame.Instance.CallWapperFunction("RefreshAllianceApplyState", null);
                }
                
            }

        }
        public static void HandlePBAllianceCancelRequestJoinMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceCancelRequestJoin.commonResponse.success)
            {
                // A cancelled join request follows the same close-and-refresh sequence as a sent
                // join request.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceInformationFrame, false);
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceListFrame))
                {
                    AllianceListFrame.Instance.CallWapperFunction("RefreshAllianceApplyState", null);
                }
            }
        }
        public static void HandlePBAllianceGetApplicantsMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceGetApplicants.commonResponse.success)
            {
                // Stores nothing itself. The request list frame is refreshed only when it is
                // already open.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RequestListFrame)) {
                    RequestListFrame.Instance.CallWapperFunction("RefreshAllianceApplyList", null);
                }
            }

        }
        public static void HandlePBAllianceDenyRequestMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceDenyRequest.commonResponse.success)
            {
                // After a denial, the request list is refreshed directly through Refresh. The main
                // frame updates only its applicant count.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RequestListFrame))
                {
                    RequestListFrame.Instance.Refresh();
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceMainFrame))
                {
                    AllianceMainFrame.Instance.CallWapperFunction("RefreshApplyListNumer", null);
                }
            }

        }
        public static void HandlePBAllianceAllowRequestMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceAllowRequest.commonResponse.success)
            {
                // After an approval, the main frame re-runs InitAllianceInformation instead of
                // updating only the applicant count.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RequestListFrame))
                {
                    RequestListFrame.Instance.Refresh();
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceMainFrame))
                {
                    AllianceMainFrame.Instance.CallWapperFunction("InitAllianceInformation", null);
                }
            }

        }
        public static void HandlePBAllianceDismissMemberMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceDismiss.commonResponse.success)
            {
                Logger.Log("dismiss success");
                // AllianceMainFrame.QuitAlliance marks a dismiss that came from the player's own
                // quit. In that case the flag is reset and the main frame is closed. Otherwise an
                // open main frame reloads its alliance information.
                if (AllianceMainFrame.QuitAlliance) {
                    AllianceMainFrame.QuitAlliance = false;
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceMainFrame, false);
                }
                else if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceMainFrame))
                {
                    AllianceMainFrame.Instance.CallWapperFunction("InitAllianceInformation", null);
                }
            }
        }
        public static void HandlePBAlliancePromotionMessage(rpc.PBBaseMessage msg)
        {
            // Promotion, demotion and chief change all follow the same step: an open main frame
            // reloads its alliance information.
            if (msg.alliancePromotion.commonResponse.success)
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceMainFrame))
                {
                    AllianceMainFrame.Instance.CallWapperFunction("InitAllianceInformation", null);
                }
            }

        }
        public static void HandlePBAllianceDemotionMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceDemotion.commonResponse.success)
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceMainFrame))
                {
                    AllianceMainFrame.Instance.CallWapperFunction("InitAllianceInformation", null);
                }
            }

        }
        public static void HandlePBAllianceChangeAllianceChiefMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceChangeAllianceChief.commonResponse.success)
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceMainFrame))
                {
                    AllianceMainFrame.Instance.CallWapperFunction("InitAllianceInformation", null);
                }
            }
        }
        public static void HandleAllianceContributeResourceMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceContributeResource.commonResponse.success)
            {
                // The common response is handled with false as its second argument before the
                // donate frame closes.
                CommonResponseHandle.Handle(msg.allianceContributeResource.commonResponse, false);
                // close the resource donate ui
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceDonateFrame, false);
            }

        }
        public static void HandlePBAllianceGetMessage(rpc.PBBaseMessage msg)
        {

        }
        public static void HandlePBAllianceUpdateSignatureMessage(rpc.PBBaseMessage msg)
        {

        }
        public static void HandlePBAllianceGetMailsMessage(rpc.PBBaseMessage msg)
        {

        }

        public static void HandlePBAllianceChangeIconMessageMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceChangeIcon.commonResponse.success)
            {
                // Only an open main frame refreshes its icon. The log line is written on every
                // success.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceMainFrame))
                {
                    AllianceMainFrame.Instance.CallWapperFunction("RefreshIcon", null);
                }
                Logger.Log("HandlePBAllianceChangeIconMessageMessage");
            }
        }

        public static void HandlePBAllianceWarMemberListMessage(rpc.PBBaseMessage msg)
        {

            if (msg.allianceWarMemberList.commonResponse.success)
            {
                // check if push ui is shown
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceBattleOverViewFrame))
                {
                    AllianceBattleOverViewFrame.CachedName = msg.allianceWarMemberList.response.opponentAllianceName;
                    AllianceBattleOverViewFrame.CachedRank = msg.allianceWarMemberList.response.opponentAlllianceRank;
                    AllianceBattleOverViewFrame.CachedIconGid = msg.allianceWarMemberList.response.opponentAllianceIcon;
                    // The server's remaining seconds are stored with the local
                    // realtimeSinceStartup at the moment of receipt, as the sync point for the
                    // countdown.
                    DataSysAlliance.AllianceBattleLeftTimeSeconds = msg.allianceWarMemberList.response.countDownTime;
                    DataSysAlliance.AllianceBattlePreviousSyncTime = Time.realtimeSinceStartup;

                    // The server's selected players are written into both the member-item list and
                    // the overview list, so both start from the same selection.
                    AllianceBattleMemberItem.AllianceSelectedMembers.Clear();
                    AllianceBattleMemberItem.AllianceSelectedMembers.AddRange(msg.allianceWarMemberList.response.selectPlayer);
                    AllianceBattleOverViewFrame.AllianceSelectedMembers.Clear();
                    AllianceBattleOverViewFrame.AllianceSelectedMembers.AddRange(msg.allianceWarMemberList.response.selectPlayer);
                    AllianceBattleOverViewFrame.Instance.CallWapperFunction("RefreshUIByServerData", null);
                }
            }
        }


        public static void HandlePBAllianceWarSelectPlayerMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceWarSelectPlayer.commonResponse.success)
            {
                // The overview shows the fighters as they were sent.
                AllianceBattleOverViewFrame.AllianceSelectedMembers.Clear();
                // The server response payload is not read. The list chosen locally in
                // AllianceBattleMemberItem is copied in, and the overview refreshes only if it is
                // open.
                AllianceBattleOverViewFrame.AllianceSelectedMembers.AddRange(AllianceBattleMemberItem.AllianceSelectedMembers);
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceBattleOverViewFrame))
                {
                    AllianceBattleOverViewFrame.Instance.CallWapperFunction("RefreshUIByServerData", null);
                }
            }

        }


        public static void HandlePBAllianceWarFightMessage(rpc.PBBaseMessage msg)
        {
            // The playback is cached with a cast of the active game state to Battle3DState, so
            // this handler expects to run while that state is active. The not-in-battle hero list
            // is cleared on every successful fight.
            if (msg.allianceWarFight.commonResponse.success)
            {
                DataSysPlayBackData.AllianceBattleNotInBattleHeros.Clear();

                // Without a summary, only an error is logged. Rewards and playback are still
                // processed below.
                if (msg.allianceWarFight.response.summary != null)
                {
                    DataSysAlliance.CurrentOpponentUser.name = msg.allianceWarFight.response.opponentName;
					DataSysAlliance.CurrentOpponentUser.icon = msg.allianceWarFight.response.opponentIcon;
                    DataSysAlliance.CurrentOpponentUser.level = msg.allianceWarFight.response.opponentLevel;
					Logger.LogCyan("AllianceWarFight opponentIcon:"+msg.allianceWarFight.response.opponentIcon);
                    // The dead-warrior lists are cleared before they are filled, so each fight's
                    // result replaces the previous one instead of adding to it.
                    BattleResultFrame.Summary.leftWin = msg.allianceWarFight.response.summary.leftWin;
                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                    BattleResultFrame.Summary.leftWarriorDead.AddRange(msg.allianceWarFight.response.summary.leftWarriorDead);
                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                    BattleResultFrame.Summary.rightWarriorDead.AddRange(msg.allianceWarFight.response.summary.rightWarriorDead);
                    BattleListFrame.Instance.Win = msg.allianceWarFight.response.summary.leftWin;
                    BattleMainFrame.Instance.CallWapperFunction("RefreshUserInfo", null);

                }
                else
                { 
                    Logger.LogError("No Summary");
                }
                BattleResultFrame.rewards.Clear();
                // Rewards are flattened into one list as triples of type, count and level. For
                // example, two rewards give six entries: type1, count1, level1, type2, count2,
                // level2.
                for (int i = 0; i < msg.allianceWarFight.response.reward.Count; i++)
                {
                    BattleResultFrame.rewards.Add(msg.allianceWarFight.response.reward[i].type);
                    BattleResultFrame.rewards.Add(msg.allianceWarFight.response.reward[i].count);
                    BattleResultFrame.rewards.Add(msg.allianceWarFight.response.reward[i].level);
                }

                ((App.Game.GameStateMgr.ActiveState) as Battle3DState).CachePlaybackAsset(new LBE.Data.PlaybackData[] { msg.allianceWarFight.response.playback });
            }
        }
        /// <summary>
        /// 联盟战退出联盟
        /// </summary>
        /// <param name="msg"></param>
        public static void HandlePBAllianceWarLayoutMessage(rpc.PBBaseMessage msg)
        {
            // The battle is quit only when the active game state is a Battle3DState. In any other
            // state, a successful response has no effect.
            if (msg.allianceWarLayout.commonResponse.success)
            {
                Battle3DState state = (App.Game.GameStateMgr.ActiveState) as Battle3DState;
                if (state != null) { 
                    state.BattleQuit();
                }
            }
        }
        public static void HandlePBAllianceWarMapMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceWarMap.commonResponse.success)
            {
                // close alliance battle overview frame
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceChoosePlayerToBattleFrame, false);
                // Both battle selection frames close before the alliance view is entered with the
                // war-map data.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceBattleOverViewFrame, false);

                MainUIFrame.Instance.EnterAllianceView(msg.allianceWarMap);
                if (AllianceWarMapMessageCallback != null)
                {
                    AllianceWarMapMessageCallback(msg.allianceWarMap);
                    AllianceWarMapMessageCallback = null;
                }
                // needGoToWarMap is reset once the war map has been entered. The replay handler
                // sets this flag when it leaves from the map frame.
                BuildingState.needGoToWarMap = false;
            }
        }
        /// <summary>
        /// 战报回放入口
        /// </summary>
        /// <param name="msg"></param>
        public static void HandlePBAllianceWarReplayMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceWarReplay.commonResponse.success)
            {
                // The summary is replaced with an empty message, and the reward, level-up and
                // carried-hero lists are cleared, so no data from an earlier battle carries into
                // the replay.
                BattleResultFrame.Summary = new view.PBBattleSummaryMessage(); // ignore the summary for checking report
                BattleResultFrame.rewards.Clear();
                BattleResultFrame.heroLevelUps.Clear();
                BattleResultFrame.carriedHeros.Clear();
                // The attacker fills the single self fields. The defender is wrapped into
                // one-element opponent arrays.
                BattleMainFrame.SelfUserName = msg.allianceWarReplay.response.attack.name;
                BattleMainFrame.SelfIconID = msg.allianceWarReplay.response.attack.icon;
                BattleMainFrame.SelfLevel = msg.allianceWarReplay.response.attack.level;

                BattleMainFrame.OppoUserName = new string[] { msg.allianceWarReplay.response.defence.name };
                BattleMainFrame.OppoIconID = new int[] { msg.allianceWarReplay.response.defence.icon };
                BattleMainFrame.OppoLevel = new int[] { msg.allianceWarReplay.response.defence.level };

                // RefreshOldData is set on the overview, report and report-detail frames before
                // the battle is entered.
                AllianceBattleOverViewFrame.RefreshOldData = true;
                AllianceBattleReportFrame.RefreshOldData = true;
                AllianceBattleReportDetailFrame.RefreshOldData = true;
                // store state to go back
                App.Game.GUIFrameMgr.PushStoreFrame();
                // The frame stack is stored just before this check, so the UI can be restored
                // after the replay. needGoToWarMap is set only when the war map frame was open at
                // that point.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceBattleMapFrame))
                {
                    BuildingState.needGoToWarMap = true;
                }
                // The replay enters the battle with exactly one playback, taken from the response.
                Battle3DState.EnterBattle(EBattle3DType.eBattleReport, new LBE.Data.PlaybackData[]{ msg.allianceWarReplay.response.playback}, true);
            }
        }
        public static void HandlePBAllianceWarReportDetailMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceWarReportDetail.commonResponse.success)
            {
                // The detail frame's static fields are filled before the frame is activated, so it
                // opens with this report's data.
                AllianceBattleReportDetailFrame.Self = msg.allianceWarReportDetail.response.self;
                AllianceBattleReportDetailFrame.Opponent = msg.allianceWarReportDetail.response.opponent;

                AllianceBattleReportDetailFrame.Events.Clear();
                AllianceBattleReportDetailFrame.Events.AddRange(msg.allianceWarReportDetail.response.events);
                App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceBattleReportDetailFrame);
            }
        }

        public static void HandlePBAllianceWarReportListMessage(rpc.PBBaseMessage msg)
        {
            if (msg.allianceWarReportList.commonResponse.success)
            {
                DataSysAlliance da = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
                // The report list is cleared even when the response has no wars. With an empty
                // list, the report frame stays closed and a toast is shown instead.
                da.WarReportList.Clear();
                da.WarReportList.AddRange(msg.allianceWarReportList.response.wars);
                if (msg.allianceWarReportList.response.wars.Count > 0)
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceBattleReportFrame);
                }
                else {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1291"),0);
                }
            }

        }
        #endregion
    }
}
