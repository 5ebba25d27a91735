/*
 * Static senders for the chicken-run feature. Each method builds a typed request with
 * HttpMessageBuilder, attaches it to a PBBaseMessage under the matching action and field, and
 * sends it through App.HttpManager with an HttpCallback. Most success callbacks copy response
 * fields into the DataSysChickenRun data system taken from DataSysMgr, then open, close or refresh
 * frames or switch game state. Some requests depend on earlier ones: refresh reads PrepareView,
 * which the escort and refresh responses fill. The static lastChickenLootSearchPath is written by
 * the loot search and read by the attack's failure callback, which repeats that search on two
 * specific error codes.
 */
using System;
using System.Collections.Generic;
using rpc;
using view;
using LBE.Data;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Network.Http;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.HttpMsgSender
{
    public class HttpChickenRunSender
    {
        /// <summary>
        /// Sends a request that carries only the common fields. The success callback replaces the
        /// local chicken-run state with the server's state. It then chooses a frame by state:
        /// prepare opens the start frame, running opens the map frame in its running substate, and
        /// any other state opens nothing.
        /// </summary>
        public static void SendChickenRunEscort()
        {
            PBChickenRunEscortMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunEscortMessage>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunEscort;
            baseMessage.chickenRunEscort = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                PBChickenRunEscortMessage msg = resp.chickenRunEscort;
                DataSysChickenRun dataChickChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
                // The state is set first so that the CurrState checks below read the state from
                // this response.
                dataChickChicken.SetState(msg.response.status);
                dataChickChicken.PrepareView = msg.response.prepare;
                dataChickChicken.RunningView = msg.response.running;
                // Clearing before AddRange makes the list match the server's list instead of
                // growing with each escort response.
                dataChickChicken.InvitedFriends.Clear();
                dataChickChicken.InvitedFriends.AddRange(msg.response.invitedFriends);
                dataChickChicken.TotalDefenceCount_Global = msg.response.totalDefenceCount;
                dataChickChicken.RemainAttackCount = msg.response.remainAttackCount;
                dataChickChicken.IsRunOpen = msg.response.openTime;

                if (dataChickChicken.CurrState == DataSysChickenRun.ChickRunState.prepare)
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.ChickenRunStartFrame);
                }
                else if (dataChickChicken.CurrState == DataSysChickenRun.ChickRunState.running)
                {
                    ChickenRunMapFrame.Instance.OpenFrame(ChickenRunMapFrame.subState.running);
                }
            }, true));

        }
        /// <summary>
        /// The given friend ids are appended to the request. The server's updated invited list goes
        /// to UpdataInvitedFriends, and the invite frame is then closed without further checks.
        /// </summary>
        public static void SendChickenRunInvite(List<long> friends)
        {
            PBChickenRunInviteMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunInviteMessage>();
            message.request.friends.AddRange(friends);
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunInvite;
            baseMessage.chickenRunInvite = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                PBChickenRunInviteMessage msg = resp.chickenRunInvite;
                DataSysChickenRun dataChickChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
                dataChickChicken.UpdataInvitedFriends(msg.response.invitedFriends);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickRunInviteFriendFrame, false);
            }, true));
        }
        /// <summary>
        /// Needs PrepareView to be filled already, for example by an escort response, because
        /// refreshCost is read from it before sending. The same dataChicken reference is captured
        /// and reused in the callback.
        /// </summary>
        public static void SendChickenRunRefresh()
        {
            PBChickenRunRefreshMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunRefreshMessage>();
            DataSysChickenRun dataChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
            message.request.refreshCost = dataChicken.PrepareView.refreshCost;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunRefresh;
            baseMessage.chickenRunRefresh = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                PBChickenRunRefreshMessage msg = resp.chickenRunRefresh;
                dataChicken.PrepareView = msg.response.prepare;
                // The choosing step is rerun only while the start frame is open; otherwise the new
                // prepare view is just stored for later use.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ChickenRunStartFrame))
                {
                    ChickenRunStartFrame.Instance.CallWapperFunction("StartChooseing");
                }
            }, true));
        }
        /// <summary>
        /// Sends the chosen path together with the chicken-protect formation. If no formation
        /// exists, a toast is shown and no request goes out. On success the running view is stored,
        /// the map frame is refreshed and the start frame is closed.
        /// </summary>
        public static void SendChickenRunStart(int path)
        {
            DataSysFormantion dataFormation = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION) as DataSysFormantion;
            PBViewLayout layout = dataFormation.GetChickenProtectFormation();
            if (layout == null)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1614"));
                return;
            }
            PBChickenRunStartMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunStartMessage>();
            message.request.path = path;
            message.request.layout = layout;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunStart;
            baseMessage.chickenRunStart = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                PBChickenRunStartMessage msg = resp.chickenRunStart;
                DataSysChickenRun dataChickChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
                dataChickChicken.RunningView = msg.response.running;
                // The map frame is refreshed through a function looked up by its string name, so
                // renaming that function breaks this call without a compile error.
                ChickenRunMapFrame.Instance.CallWapperFunction("RefreshUI");
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenRunStartFrame, false);
            }, true));
        }
        /// <summary>
        /// Stores the remaining attack count, the loot open flag and the loot window times. When
        /// looting is closed it shows the window as a toast and stops. Otherwise it opens the map
        /// frame in its loot substate.
        /// </summary>
        public static void SendChickenLootPrepare()
        {
            PBChickenRunLootPrepareMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunLootPrepareMessage>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunLootPrepare;
            baseMessage.chickenRunLootPrepare = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                PBChickenRunLootPrepareMessage msg = resp.chickenRunLootPrepare;
                DataSysChickenRun dataChickChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
                dataChickChicken.RemainAttackCount = msg.response.remainAttackCount;
                dataChickChicken.IsLootOpen = msg.response.openTime;
                dataChickChicken.LootStartTime = msg.response.lootStartTime;
                dataChickChicken.LootEndTime = msg.response.lootEndTime;
                if (!dataChickChicken.IsLootOpen)
                {
                    DateTime t0 = SysUtil.ServerLongToDateTime(dataChickChicken.LootStartTime);
                    DateTime t1 = SysUtil.ServerLongToDateTime(dataChickChicken.LootEndTime);
                    // Converts to local time; the hour is not padded but the minute is. For
                    // example, 9:05 and 21:30 give "9:05 - 21:30".
                    string startTime = t0.ToLocalTime().Hour + ":" + MinuteToString(t0.ToLocalTime().Minute);
                    string endTime = t1.ToLocalTime().Hour + ":" + MinuteToString(t1.ToLocalTime().Minute);
                    string tip = startTime + " - " + endTime;
                    UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1710"), tip));
                    return;
                }
                ChickenRunMapFrame.Instance.OpenFrame(ChickenRunMapFrame.subState.loot);
            }, true));
        }
        /// <summary>
        /// Pads minutes below 10 with one leading zero to make two digits. For example, 7 gives
        /// "07", 0 gives "00" and 45 gives "45".
        /// </summary>
        public static string MinuteToString(int min)
        {
            string str = String.Empty;
            if (min < 10)
            {
                str += "0";
            }
            str += min.ToString();
            return str;
        }
        /// <summary>
        /// Path of the most recent loot search. It is written before the request goes out, so it
        /// holds the path even when that search fails. SendChickenRunAttack's failure callback
        /// reads it to repeat the search. It starts at 0.
        /// </summary>
        static int lastChickenLootSearchPath = 0;
        public static void SendChickenRunLootSearch(int path)
        {
            lastChickenLootSearchPath = path;
            PBChickenRunLootSearchMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunLootSearchMessage>();
            message.request.path = path;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunLootSearch;
            baseMessage.chickenRunLootSearch = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                PBChickenRunLootSearchMessage msg = resp.chickenRunLootSearch;
                // When there are no targets, it shows a toast and returns before touching the data
                // system, so the previous heroes and targets are kept.
                if (msg.response.targets.Count == 0)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1717"));
                    return;
                }
                DataSysChickenRun dataChickChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
                dataChickChicken.EscortHeros.Clear();
                dataChickChicken.EscortHeros.AddRange(msg.response.escortHeros);
                dataChickChicken.CurrentTargetsPathIndex = path;
                // pathBuffInfo is read as a pair: index 0 is the buff id and index 1 is its level,
                // so the response must hold at least two entries.
                dataChickChicken.CurrentTargetsPathBuffId = msg.response.pathBuffInfo[0];
                dataChickChicken.CurrentTargetsPathBuffLevel = msg.response.pathBuffInfo[1];
                dataChickChicken.CurrentPathTargets.Clear();
                dataChickChicken.CurrentPathTargets.AddRange(msg.response.targets);
                dataChickChicken.RemainAttackCount = msg.response.remainAttackCount;
                // The current frames are stored before the switch to the bridge state in
                // loot-choose mode.
                App.Game.GUIFrameMgr.PushStoreFrame();
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BRIDGE, new BridgeStateParam("zc01", BridgeState.EUsefulType.eChickenLootChoose), true);
            }, true));
        }

        /// <summary>
        /// Attacks the target user with the given layout. On success it fills BattleResultFrame's
        /// static result fields, stores the attack reports, lowers the local remaining-attack count
        /// by one and caches playback when a 3D battle is active. On failure with error 802 or 803
        /// it repeats the last loot search.
        /// </summary>
        public static void SendChickenRunAttack(long id, PBViewLayout layout)
        {		
            PBChickenRunAttackMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunAttackMessage>();
            message.request.userId = id;
            message.request.layout = layout;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunAttack;
            baseMessage.chickenRunAttack = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                PBChickenRunAttackMessage msg = resp.chickenRunAttack;
                BattleResultFrame.Summary.leftWin = msg.response.win;
                BattleResultFrame.rewards.Clear();
                // Rewards arrive as flat (type, count) pairs, so an even length is expected. Each
                // pair becomes a triple with a trailing 0. For example, [5,100,7,2] becomes
                // [5,100,0,7,2,0].
                for (int i = 0; i < msg.response.rewards.Count; i += 2)
                {
                    BattleResultFrame.rewards.Add(msg.response.rewards[i]);
                    BattleResultFrame.rewards.Add(msg.response.rewards[i + 1]);
                    BattleResultFrame.rewards.Add(0);
                }
                // Special rewards use the same pair layout and are turned into PBViewReward with
                // level 0. SpecialReward is replaced only when the list is non-empty; otherwise
                // the previous value is left in place.
                if(msg.response.specialRewards != null && msg.response.specialRewards.Count > 0)
                {
                    List<PBViewReward> rewardS= new List<PBViewReward>();
                    for (int i = 0; i < msg.response.specialRewards.Count; i += 2)
                    {
                        PBViewReward pre = new PBViewReward();
                        pre.type = msg.response.specialRewards[i];
                        pre.count = msg.response.specialRewards[i + 1];
                        pre.level = 0;
                        rewardS.Add(pre);
                    }
                    BattleResultFrame.SpecialReward = rewardS;
                }

                DataSysChickenRun dataChickChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
                dataChickChicken.InitAttackReports(msg.response.battles);
                // The count is lowered locally because this response does not carry a
                // remaining-attack count.
                dataChickChicken.RemainAttackCount--;
                // Playback is cached only while the active state is Battle3DState, with one
                // PlaybackData per battle in the order the battles arrive.
                if (App.Game.GameStateMgr.ActiveState is Battle3DState)
                {
                    PlaybackData[] datas = new PlaybackData[msg.response.battles.Count];
                    for (int i = 0; i < msg.response.battles.Count; i++)
                    {
                        datas[i] = msg.response.battles[i].playback;
                    }
                    (App.Game.GameStateMgr.ActiveState as Battle3DState).CachePlaybackAsset(datas);
                }

            }, (req, resp) =>
                {
                    // The failure callback reads the common response for the message's action to
                    // get the server error code.
                    PBCommonResponse commonReps = resp.GetCommonResponseOfAction(resp.action);
                    if (commonReps.error == 802 || commonReps.error == 803)
                    {
                        SendChickenRunLootSearch(lastChickenLootSearchPath);
                    }
                }, true));
        }
        /// <summary>
        /// The target user id comes from CachedFriendIdForHelpEmbattle, not from a parameter. In
        /// check mode no layout is sent. The captured isChecking flag picks the reply: check mode
        /// prepares the friend embattle for ChickenID, and the real help shows a toast and quits
        /// the active 3D battle, if any.
        /// </summary>
        public static void SendChickenRunHelp(bool isChecking, PBViewLayout layout,long ChickenID)
        {
            DataSysChickenRun dataChickChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
            
            PBChickenRunHelpMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunHelpMessage>();
            message.request.userId = dataChickChicken.CachedFriendIdForHelpEmbattle;
            message.request.checkMode = isChecking;
            if (!isChecking)
            {
                message.request.layout = layout;
            }
            message.request.tripId = ChickenID;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunHelp;
            baseMessage.chickenRunHelp = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                if (isChecking)
                {
                    DataSysChickenRun data = (DataSysChickenRun)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN);
                    data.PrepareFriendEmbattle(ChickenID);
                }
                else
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1691"));
                    Battle3DState b3s = App.Game.GameStateMgr.ActiveState as Battle3DState;
                    if (b3s != null)
                    {
                        b3s.BattleQuit();
                    }
                }

            }, true));
        }
        /// <summary>
        /// Both the success and the failure callbacks reinitialise the dispatch frame when it is
        /// open, so the frame is refreshed whatever the server answers.
        /// </summary>
        public static void SendChickenRunBack(long friendId)
        {
            PBChickenRunBackMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunBackMessage>();
            message.request.userId = friendId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunBack;
            baseMessage.chickenRunBack = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.DispatchTroopsFrame))
                {
                    DispatchTroopsFrame.Instance.CallWapperFunction("InitDispatch");
                }
            }, (req, resp) =>
                {
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.DispatchTroopsFrame))
                    {
                        DispatchTroopsFrame.Instance.CallWapperFunction("InitDispatch");
                    }
                }, true));
        }
        /// <summary>
        /// Asks for the battles of one loot event. It stores them as playback reports, gathers
        /// their playback data in order, closes the loot event frame, stores the frame stack and
        /// enters a 3D battle in report mode.
        /// </summary>
        public static void SendChickenRunLootPlayback(long tripId,long eventId)
        {		
            PBChickenRunLootPlaybackMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunLootPlaybackMessage>();
            message.request.tripId = tripId;
            message.request.eventId = eventId;
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunLootPlayback;
            baseMessage.chickenRunLootPlayback = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                PBChickenRunLootPlaybackMessage msg = resp.chickenRunLootPlayback;
                DataSysChickenRun dataChickChicken = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
                dataChickChicken.InitLootPlaybackReports(msg.response.battles);
                PlaybackData[] datas = new PlaybackData[msg.response.battles.Count];
                for (int i = 0; i < msg.response.battles.Count; i++)
                {
                    datas[i] = msg.response.battles[i].playback;
                }
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChickenLootEventFrame, false);
                App.Game.GUIFrameMgr.PushStoreFrame();
                // The report type is set before EnterBattle so the static value is already in
                // place when the battle is entered.
                Battle3DState.CurrentReportType = EBattle3DReportType.eChicken;
                Battle3DState.EnterBattle(EBattle3DType.eBattleReport, datas, true);
            }, true));
        }
        /// <summary>
        /// Sends a request with only the common fields. The response content is ignored, and any
        /// success opens the dispatch frame with argument 1.
        /// </summary>
        public static void SendPBChickenRunHelpViewMessage()
        {
            PBChickenRunHelpViewMessage message = HttpMessageBuilder.Instance.BuildCommonMessage<PBChickenRunHelpViewMessage>();
            PBBaseMessage baseMessage = new PBBaseMessage();
            baseMessage.action = PBBaseMessage.Action.ChickenRunHelpView;
            baseMessage.chickenRunHelpView = message;
            App.HttpManager.SendMessage(baseMessage, new HttpCallback((req, resp) =>
            {
                DispatchTroopsFrame.Instance.OpenFrame(1);
            }, true));
        }
    }
}
