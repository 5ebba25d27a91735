using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.GUIWapper;
using rpc;
using UnityEngine;
using view;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The alliance's jobs, from the message its button sends (or the call its view makes) through
    /// the sender, the server's stand-in and the handler, to what the client holds.
    /// </summary>
    public class AllianceTests : IDisposable
    {
        const long LeaderId = 7001, MemberId = 7002, ApplicantId = 7003, AllianceKey = 9001;

        internal static GameClient Client { get { return GameClient.Shared; } }
        internal static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        internal static PBViewUser City { get { return App.Game.DataSysMgr.DataSysUser.ViewUser; } }
        static DataSysAlliance Data { get { return (DataSysAlliance)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE); } }

        // Many of the program's classes are internal: their statics are reached by name.
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        internal static Type Class(string name)
        {
            return typeof(App).Assembly.GetTypes().Single(t => t.Name == name);
        }

        internal static object Call(string type, string method, params object[] args)
        {
            return Class(type).GetMethods(Any).Single(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(null, args);
        }

        internal static object Get(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            object owner = target is Type ? null : target;
            FieldInfo field = type.GetField(name, Any);
            return field != null ? field.GetValue(owner) : type.GetProperty(name, Any).GetValue(owner);
        }

        internal static void Set(object target, string name, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(name, Any).SetValue(target is Type ? null : target, value);
        }

        /// <summary>
        /// The alliance the server holds for the player: its detail is what the main view fetches.
        /// </summary>
        static void Standing(PBBaseMessage request, PBBaseMessage reply)
        {
            if (request.action == PBBaseMessage.Action.AllianceFetchDetail && held != null) reply.allianceFetchDetail.response.allianceData = held;
        }

        static PBViewAlliance held;

        /// <summary>Fills the server's reply to each request of the action until disposed.</summary>
        internal static IDisposable Answer(PBBaseMessage.Action action, Action<PBBaseMessage> fill)
        {
            Client.Server.Answering = (request, reply) => { Standing(request, reply); if (request.action == action) fill(reply); };
            return new Undo(() => Client.Server.Answering = Standing);
        }

        /// <summary>Fills the server's replies, seeing each request, until disposed.</summary>
        internal static IDisposable Answer(Action<PBBaseMessage, PBBaseMessage> fill)
        {
            Client.Server.Answering = (request, reply) => { Standing(request, reply); fill(request, reply); };
            return new Undo(() => Client.Server.Answering = Standing);
        }

        sealed class Undo : IDisposable
        {
            readonly Action undo;
            public Undo(Action undo) { this.undo = undo; }
            public void Dispose() { undo(); }
        }

        /// <summary>No frame is open, no request is under way, nothing logged yet.</summary>
        internal static void Fresh()
        {
            Assert.NotNull(Client);
            Frames.CloseAllActiveFrm();
            Client.RunUntil(() => App.HttpManager.State == LittleEmpire2.Base.Network.Http.HttpManagerBase.SendingState.Idle);
            Client.RunFrames(2);
            Client.Server.Answering = Standing;
            // The game data holds no global settings; those the jobs read are the test's.
            if (App.Game.ConfigureMgr.Cfg.globalConf == null) App.Game.ConfigureMgr.Cfg.globalConf = new config.PBGlobalConf { allianceInstanceFightCount = 3 };
            Client.Exceptions.Clear();
        }

        /// <summary>The player leads an alliance of two, with one applicant.</summary>
        static void InAlliance()
        {
            Fresh();
            City.userInfo.id = LeaderId;
            City.alliance = held = new PBViewAlliance { allianceSimple = new PBViewAllianceSimple { key = AllianceKey, allianceName = "Lions" } };
            City.alliance.members.Add(new PBViewAllianceMember { id = LeaderId, name = City.userInfo.name, title = (int)LittleEmpire2.GameLogic.AllianceTitle.LEADER });
            City.alliance.members.Add(new PBViewAllianceMember { id = MemberId, name = "Bob", title = (int)LittleEmpire2.GameLogic.AllianceTitle.MEMBER });
            City.alliance.applicant.Add(new PBViewUserSimple { id = ApplicantId, name = "Carl" });
        }

        /// <summary>The server answers plainly again for the other tests.</summary>
        public void Dispose()
        {
            held = null;
            Client.Server.Answering = null;
        }

        internal static void NoExceptions()
        {
            Assert.True(Client.Exceptions.Count == 0, string.Join("\n", Client.Exceptions));
        }

        internal static GUIFrame Frame(GameFrameID id)
        {
            return Frames.GetFrame((int)id);
        }

        internal static PBBaseMessage Request(PBBaseMessage.Action action, Action send)
        {
            int mark = Client.ReceivedCount;
            send();
            return Client.WaitFor(action, mark);
        }

        /// <summary>Sends as HttpAllianceSender's callers do.</summary>
        static PBBaseMessage Alliance(PBBaseMessage.Action action, string sender, params object[] args)
        {
            return Request(action, () => Call("HttpAllianceSender", sender, args));
        }

        // The alliance list, search, create, apply

        [Fact]
        public void ListByRankOpensTheListWithTheRanking()
        {
            InAlliance();
            using (Answer(PBBaseMessage.Action.AllianceGetRank, r => r.allianceGetRank.response.allianceData.Add(new PBViewAllianceSimple { key = 1, allianceName = "Top", rank = 1 })))
            {
                int mark = Client.ReceivedCount;
                Frames.Active((int)GameFrameID.AllianceMainFrame);
                Client.Send(new GUIMsg("OpenAllianceRankList"));
                Client.WaitFor(PBBaseMessage.Action.AllianceGetRank, mark);
            }

            Assert.Equal("Top", Data.TempRankList.Single().allianceName);
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceListFrame));
            NoExceptions();
        }

        [Fact]
        public void ListByRandomRefreshesTheOpenList()
        {
            InAlliance();
            Frames.Active((int)GameFrameID.AllianceListFrame);
            using (Answer(PBBaseMessage.Action.AllianceRefresh, r => r.allianceRefresh.response.allianceData.Add(new PBViewAllianceSimple { key = 2, allianceName = "Any" })))
                Alliance(PBBaseMessage.Action.AllianceRefresh, "SendGetAllianceListByRandom");

            Assert.Equal("Any", Data.TempRandomList.Single().allianceName);
            NoExceptions();
        }

        [Fact]
        public void SearchShowsTheAllianceFoundOrTellsNoneWas()
        {
            InAlliance();
            PBBaseMessage sent;
            using (Answer(PBBaseMessage.Action.AllianceSearchName, r => r.allianceSearchName.response.alliance = new PBViewAllianceSimple { key = 3, allianceName = "Wolves" }))
                sent = Alliance(PBBaseMessage.Action.AllianceSearchName, "SendAllianceSearchNameRequset", "Wolves");

            Assert.Equal("Wolves", sent.allianceSearchName.request.name);
            Assert.Equal(3L, ((PBViewAllianceSimple)Get(Class("AllianceInformationFrame"), "cachedAlliance")).key);
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceInformationFrame));

            Frames.CloseAllActiveFrm();
            using (Answer(PBBaseMessage.Action.AllianceSearchName, r => r.allianceSearchName.response = null))
                Alliance(PBBaseMessage.Action.AllianceSearchName, "SendAllianceSearchNameRequset", "Nobody");
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceInformationFrame));
            NoExceptions();
        }

        [Fact]
        public void CreateSendsTheChosenNameSignAndIconThenOpensTheAlliance()
        {
            InAlliance();
            Data.AllianceName = "Bears";
            Data.Announcement = "Welcome";
            Data.IconRelatedGid = 5;
            Frames.Active((int)GameFrameID.AllianceListFrame);
            Client.Send(new GUIMsg("AllianceListCreate"));
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceCreateFrame));

            PBBaseMessage sent = Request(PBBaseMessage.Action.AllianceCreate, () => Client.Send(new GUIMsg("AllianceCreate")));

            Assert.Equal("Bears", sent.allianceCreate.request.name);
            Assert.Equal("Welcome", sent.allianceCreate.request.sign);
            Assert.Equal(5, sent.allianceCreate.request.icon);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceCreateFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceMainFrame));
            NoExceptions();
        }

        [Fact]
        public void ApplyAndCancelNameTheAllianceShown()
        {
            InAlliance();
            Set(Class("AllianceInformationFrame"), "cachedAlliance", new PBViewAllianceSimple { key = 4, allianceName = "Owls" });
            Frames.Active((int)GameFrameID.AllianceInformationFrame);
            PBBaseMessage apply = Request(PBBaseMessage.Action.AllianceRequestJoin, () => Client.Send(new GUIMsg("ApplyJoinAlliance")));
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceInformationFrame));

            Frames.Active((int)GameFrameID.AllianceInformationFrame);
            PBBaseMessage cancel = Request(PBBaseMessage.Action.AllianceCancelRequestJoin, () => Client.Send(new GUIMsg("DeApplyJoinAlliance")));

            Assert.Equal(4L, apply.allianceRequestJoin.request.allianceId);
            Assert.Equal(4L, cancel.allianceCancelRequestJoin.request.allianceId);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceInformationFrame));
            NoExceptions();
        }

        [Fact]
        public void MainViewFetchesTheAllianceOnOpening()
        {
            InAlliance();
            PBViewAlliance fetched = new PBViewAlliance { allianceSimple = new PBViewAllianceSimple { key = AllianceKey, allianceName = "Lions", sign = "Roar" } };
            fetched.members.AddRange(City.alliance.members);
            using (Answer(PBBaseMessage.Action.AllianceFetchDetail, r => r.allianceFetchDetail.response.allianceData = fetched))
                Request(PBBaseMessage.Action.AllianceFetchDetail, () => Frames.Active((int)GameFrameID.AllianceMainFrame));

            Assert.Equal("Roar", City.alliance.allianceSimple.sign);
            Assert.Equal(2, City.alliance.members.Count);
            NoExceptions();
        }

        [Fact]
        public void LeaderChangesTheIconAndTheSignature()
        {
            InAlliance();
            Set(Class("AllianceIconChooseFrame"), "OpenType", 1);
            Frames.Active((int)GameFrameID.AllianceIconChooseFrame);
            Component chooser = Frame(GameFrameID.AllianceIconChooseFrame).Root.AddComponent(Class("AllianceIconChooseFrameWrapper"));
            PBBaseMessage icon = Request(PBBaseMessage.Action.AllianceChangeIcon, () => chooser.SendMessage("ChooseAllianceIcon", 8));
            Assert.Equal(8, icon.allianceChangeIcon.request.icon);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceIconChooseFrame));

            // Closing the main view sends the signature the leader typed.
            Frames.Active((int)GameFrameID.AllianceMainFrame);
            Client.RunUntil(() => App.HttpManager.State == LittleEmpire2.Base.Network.Http.HttpManagerBase.SendingState.Idle);
            Client.RunFrames(2);
            Component main = Frame(GameFrameID.AllianceMainFrame).Root.AddComponent(Class("AllianceMainFrameWrapper"));
            UIInput desc = new GameObject("Desc").AddComponent<UIInput>();
            desc.value = "Be brave";
            Set(main, "AllianceDesc", desc);
            PBBaseMessage sign = Request(PBBaseMessage.Action.AllianceUpdateSignature, () => Frames.DeActive((int)GameFrameID.AllianceMainFrame));
            Assert.Equal("Be brave", sign.allianceUpdateSignature.request.signature);
            NoExceptions();
        }

        [Fact]
        public void AcceptingAnApplicantFromItsRowSendsTheAllowRequest()
        {
            InAlliance();
            Frames.Active((int)GameFrameID.AllianceMainFrame);
            Client.Send(new GUIMsg("AllianceOpenApplyList"));
            Assert.True(Frames.IsActive((int)GameFrameID.RequestListFrame));
            // The applicant's row, as RequestListFrameWrapper fills it, tapped.
            FriendItem row = new GameObject("Applicant").AddComponent<FriendItem>();
            row.Name = row.gameObject.AddComponent<UILabel>();
            row.Vip = new GameObject().AddComponent<UILabel>();
            row.Lv = new GameObject().AddComponent<UILabel>();
            row.HeadIcon = row.gameObject.AddComponent<UISprite>();
            row.Enemy = new GameObject();
            row.SendMessage("InitAllianceApplyItem", City.alliance.applicant[0]);
            Request(PBBaseMessage.Action.GetFriendPannel, () => row.SendMessage("OnClick"));
            Assert.True(Frames.IsActive((int)GameFrameID.PlayerInteractionFrame));

            PBBaseMessage allow = Request(PBBaseMessage.Action.AllianceAllowRequest, () => Client.Send(new GUIMsg("InviteFriendMsg")));

            Assert.Equal(ApplicantId, allow.allianceAllowRequest.request.targetId);
            NoExceptions();
        }

        [Fact]
        public void DenyingApplicantsNamesOneOrAll()
        {
            InAlliance();
            Frames.Active((int)GameFrameID.AllianceMainFrame);
            Client.Send(new GUIMsg("AllianceOpenApplyList"));
            PBBaseMessage one = Request(PBBaseMessage.Action.AllianceDenyRequest, () => Client.Send(new DelRequestMsg("DelRequestMsg") { Id = ApplicantId }));
            Assert.True(Frames.IsActive((int)GameFrameID.RequestListFrame), "list open");
            PBBaseMessage all = Request(PBBaseMessage.Action.AllianceDenyRequest, () => Client.Send(new GUIMsg("DelAllReqMsg")));

            Assert.Equal(new[] { ApplicantId }, one.allianceDenyRequest.request.targetId);
            Assert.Equal(new[] { ApplicantId }, all.allianceDenyRequest.request.targetId);
            NoExceptions();
        }

        [Fact]
        public void LeaderPromotesDemotesHandsOverAndKicksTheMemberChosen()
        {
            InAlliance();
            Set(Class("AllianceHostDashBoardFrame"), "CachedMember", City.alliance.members[1]);
            Frames.Active((int)GameFrameID.AllianceMainFrame);
            long member = MemberId;
            Assert.Equal(member, Alliance(PBBaseMessage.Action.AlliancePromotion, "SendPBAlliancePromotionMessage", member).alliancePromotion.request.targetId);
            Assert.Equal(member, Alliance(PBBaseMessage.Action.AllianceDemotion, "SendPBAllianceDemotionMessage", member).allianceDemotion.request.targetId);
            Assert.Equal(member, Alliance(PBBaseMessage.Action.AllianceChangeAllianceChief, "SendPBAllianceChangeAllianceChiefMessage", member).allianceChangeAllianceChief.request.targetUserId);
            Assert.Equal(member, Alliance(PBBaseMessage.Action.AllianceDismiss, "SendPBAllianceDismissMemberMessage", member).allianceDismiss.request.targetKey);
            // A kick refreshes the open alliance, it does not close it.
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceMainFrame));
            NoExceptions();
        }

        [Fact]
        public void LeavingAsksThenSendsTheOwnIdAndClosesTheAlliance()
        {
            InAlliance();
            City.alliance.members.RemoveAt(1);
            Frames.CloseAllActiveFrm();
            Frames.Active((int)GameFrameID.AllianceMainFrame);
            Client.Send(new GUIMsg("AllianceQuit"));
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));

            PBBaseMessage leave = Request(PBBaseMessage.Action.AllianceDismiss, () => Client.Send(new GUIMsg("CommonDialogFeature2")));

            Assert.Equal(LeaderId, leave.allianceDismiss.request.targetKey);
            Assert.False(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceMainFrame));
            NoExceptions();
        }

        [Fact]
        public void LeaderMayNotLeaveWhileMembersRemain()
        {
            InAlliance();
            Frames.Active((int)GameFrameID.AllianceMainFrame);
            Client.Send(new GUIMsg("AllianceQuit"));
            Assert.False(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
        }

        [Fact]
        public void AllianceMailGoesToTheAllianceShownAsReceiver()
        {
            InAlliance();
            Frames.Active((int)GameFrameID.AllianceMainFrame);
            Client.Send(new GUIMsg("OpenAllianceMail"));
            MailComposeFrame compose = (MailComposeFrame)Frame(GameFrameID.MailComposeFrame);
            MailComposeFrameWrapper view = compose.Root.AddComponent<MailComposeFrameWrapper>();
            view.ToLabel = new GameObject("To").AddComponent<UILabel>();
            view.TitleLabel = new GameObject("Title").AddComponent<UILabel>();
            view.TitleLabel.text = "Meeting";
            view.ContentInput = new GameObject("Content").AddComponent<UIInput>();
            view.ContentInput.value = "Tonight";
            Client.RunFrames(1);
            Assert.Equal("Lions", view.ToLabel.text);

            PBBaseMessage sent = Request(PBBaseMessage.Action.SendAllianceMail, () => Client.Send(new GUIMsg("OnUISendBtn")));

            Assert.Equal(AllianceKey, sent.sendAllianceMail.request.receiverId);
            Assert.Equal("Meeting", sent.sendAllianceMail.request.title);
            Assert.Equal("Tonight", sent.sendAllianceMail.request.content);
            Assert.False(Frames.IsActive((int)GameFrameID.MailComposeFrame));
            NoExceptions();
        }

        [Fact]
        public void AllianceLogKeepsNewEntriesAndAsksFromTheLatest()
        {
            InAlliance();
            using (Answer(PBBaseMessage.Action.AllianceFetchDetail, r => r.allianceFetchDetail.commonResponse.create = new PBViewCreate { allianceLog = { new PBViewAllianceLog { logId = 41 }, new PBViewAllianceLog { logId = 40 } } }))
                Request(PBBaseMessage.Action.AllianceFetchDetail, () => Frames.Active((int)GameFrameID.AllianceMainFrame));

            var log = LittleEmpire2.GameLogic.Controller.AllianceReportController.Instance;
            Assert.Equal(new long[] { 40, 41 }, log.Data.Select(e => e.logId).Where(id => id >= 40));
            PBBaseMessage next = Request(PBBaseMessage.Action.AllianceFetchDetail, () => { Frames.DeActive((int)GameFrameID.AllianceMainFrame); Frames.Active((int)GameFrameID.AllianceMainFrame); });
            Assert.True(next.allianceFetchDetail.commonRequest.lastAllianceLogId >= 41);
            NoExceptions();
        }

        // The war

        [Fact]
        public void WarOverviewKeepsTheOpponentAndTheFightersTheServerHolds()
        {
            InAlliance();
            using (Answer(PBBaseMessage.Action.AllianceWarMemberList, r => { var w = r.allianceWarMemberList.response; w.opponentAllianceName = "Tigers"; w.countDownTime = 600; w.selectPlayer.Add(MemberId); }))
                // As the alliance town's war button does.
                Request(PBBaseMessage.Action.AllianceWarMemberList, () => { Call("HttpAllianceSender", "SendPBAllianceWarMemberListMessage"); Frames.Active((int)GameFrameID.AllianceBattleOverViewFrame); });

            Type overview = Class("AllianceBattleOverViewFrame");
            Assert.Equal("Tigers", Get(overview, "CachedName"));
            Assert.Equal(600L, DataSysAlliance.AllianceBattleLeftTimeSeconds);
            Assert.Equal(new[] { MemberId }, (List<long>)Get(overview, "AllianceSelectedMembers"));
            Assert.Equal(new[] { MemberId }, AllianceBattleMemberItem.AllianceSelectedMembers);
            NoExceptions();
        }

        [Fact]
        public void ChosenFightersReachTheOverview()
        {
            InAlliance();
            App.Game.ConfigureMgr.Cfg.globalConf.guildWarMaxMember = 2;
            ((List<long>)Get(Class("AllianceBattleOverViewFrame"), "AllianceSelectedMembers")).Clear();
            Frames.Active((int)GameFrameID.AllianceBattleOverViewFrame);
            Frames.Active((int)GameFrameID.AllianceChoosePlayerToBattleFrame);
            AllianceBattleMemberItem.AllianceSelectedMembers.Clear();
            AllianceBattleMemberItem.AllianceSelectedMembers.AddRange(new[] { LeaderId, MemberId });
            Component chooser = Frame(GameFrameID.AllianceChoosePlayerToBattleFrame).Root.AddComponent(Class("AllianceChoosePlayerToBattleFrameWrapper"));

            PBBaseMessage sent = Request(PBBaseMessage.Action.AllianceWarSelectPlayer, () => chooser.SendMessage("BattlePlayerConfirm"));

            Assert.Equal(new[] { LeaderId, MemberId }, sent.allianceWarSelectPlayer.request.selectPlayer);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceChoosePlayerToBattleFrame));
            Assert.Equal(new[] { LeaderId, MemberId }, (List<long>)Get(Class("AllianceBattleOverViewFrame"), "AllianceSelectedMembers"));
            NoExceptions();
        }

        [Fact]
        public void WarReportsListThenDetailOrTellThereAreNone()
        {
            InAlliance();
            var war = new PBAllianceWarReportList.PBWarSimpleView { warId = 31, opponentName = "Tigers" };
            using (Answer(PBBaseMessage.Action.AllianceWarReportList, r => r.allianceWarReportList.response.wars.Add(war)))
                Alliance(PBBaseMessage.Action.AllianceWarReportList, "SendPBAllianceWarReportListMessage");
            Assert.Equal(31L, Data.WarReportList.Single().warId);
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceBattleReportFrame));

            var events = new PBAllianceWarReportDetail.PBWarEvent();
            PBBaseMessage detail;
            using (Answer(PBBaseMessage.Action.AllianceWarReportDetail, r => r.allianceWarReportDetail.response.events.Add(events)))
                detail = Alliance(PBBaseMessage.Action.AllianceWarReportDetail, "SendPBAllianceWarReportDetailMessage", 31L);
            Assert.Equal(31L, detail.allianceWarReportDetail.request.warId);
            Assert.Single((List<PBAllianceWarReportDetail.PBWarEvent>)Get(Class("AllianceBattleReportDetailFrame"), "Events"));
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceBattleReportDetailFrame));

            Frames.CloseAllActiveFrm();
            Alliance(PBBaseMessage.Action.AllianceWarReportList, "SendPBAllianceWarReportListMessage");
            Assert.Empty(Data.WarReportList);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceBattleReportFrame));
            NoExceptions();
        }

        [Fact]
        public void WarReplayAsksForTheEventOfTheWarShown()
        {
            InAlliance();
            Set(Class("AllianceBattleReportDetailFrame"), "WarId", 31L);
            ABeventItem item = new GameObject("Event").AddComponent<ABeventItem>();
            Set(item, "eventData", new PBAllianceWarReportDetail.PBWarEvent { eventId = 5 });
            PBBaseMessage replay;
            // The replay itself plays in the battle scene, which is not in the project.
            using (Answer(PBBaseMessage.Action.AllianceWarReplay, r => r.allianceWarReplay.commonResponse.success = false))
                replay = Request(PBBaseMessage.Action.AllianceWarReplay, () => item.ViewPlayBack());

            Assert.Equal(31L, replay.allianceWarReplay.request.warId);
            Assert.Equal(5L, replay.allianceWarReplay.request.eventId);
        }

        [Fact]
        public void WarMapOpensOnTheMapTheServerSends()
        {
            InAlliance();
            BuildingState city = (BuildingState)App.Game.GameStateMgr.ActiveState;
            Frames.Active((int)GameFrameID.AllianceBattleOverViewFrame);
            PBAllianceWarMap shown = null;
            using (Answer(PBBaseMessage.Action.AllianceWarMap, r => r.allianceWarMap.response.warId = 31))
                Alliance(PBBaseMessage.Action.AllianceWarMap, "SendPBAllianceWarMapMessage", 0L, (Action<PBAllianceWarMap>)(map => shown = map));

            Assert.Equal(31L, shown.response.warId);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceBattleOverViewFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceBattleMapFrame));
            // The camera flies to the clan's island for a second, then hides the city scene's root.
            Client.RunFrames(40);
            Assert.False(city.root.gameObject.activeSelf);
            city.root.gameObject.SetActive(true);
        }

        [Fact]
        public void AllianceShopExchangesTheGoodsChosen()
        {
            InAlliance();
            Type shop = Class("ArenaShopFrame");
            Set(Get(shop, "Instance"), "ShopType", Get(shop, "AllianceShop"));
            Frames.Active((int)GameFrameID.ArenaShopFrame);
            PBBaseMessage sent = Request(PBBaseMessage.Action.AllianceShopExchange, () => Call("HttpShopSender", "AllianceShopExchangeRequest", 40000001));

            Assert.Equal(40000001, sent.allianceShopExchange.request.gid);
            NoExceptions();
        }

        // The alliance adventure

        const int Island = 601, Level = 60101, Boss = 20000001;

        /// <summary>One island of one level, its boss the hero of the game data.</summary>
        static void Islands()
        {
            var island = new config.PBAllianceInstanceBaseConf { instanceId = Island, nameId = "text_1", resetCost = 10 };
            island.rewards.Add(40000001);
            var level = new config.PBAllianceInstanceConf { instanceId = Island, levelId = Level, nameId = "text_2" };
            level.opponent.AddRange(new[] { Boss, 1, 0, 1 });
            App.Game.ConfigureMgr.AllianceInstanceConfigMgr.InitConfig(new List<config.PBAllianceInstanceBaseConf> { island }, new List<config.PBAllianceInstanceConf> { level });
        }

        static PBViewAllianceInstance Fought(int hp)
        {
            var inst = new PBViewAllianceInstance { instanceId = Island, levelId = Level, state = DataSysAlliance.InstStateOpen };
            inst.bossType.AddRange(new[] { Boss, 0, 0, 0, hp });
            return inst;
        }

        [Fact]
        public void EnteringAnIslandFetchesItsLevelsFightersAndBoss()
        {
            InAlliance();
            Islands();
            // The alliance town's field on the city scene, entered as its building's menu does; the
            // tap on its island.
            BuildingState city = (BuildingState)App.Game.GameStateMgr.ActiveState;
            city.PushToAllianceAdventureField();

            PBBaseMessage sent;
            using (Answer(PBBaseMessage.Action.AllianceGetInstanceList, r => r.allianceGetInstanceList.response.allianceInstance.Add(Fought(40))))
                sent = Request(PBBaseMessage.Action.AllianceGetInstanceList, () => city.AllianceAdventureField.PushToIsland(0, false));

            Assert.Equal(Island, sent.allianceGetInstanceList.request.instanceId);
            Assert.Equal(new[] { Boss, 0, 0, 0, 40 }, Data.GetAllianceInstanceByInstId(Island).bossType);
            NoExceptions();
            city.PopFromAllianceAdventureField();
        }

        [Fact]
        public void LevelInfoShowsTheBossHpOfTheLevelFoughtNow()
        {
            InAlliance();
            Islands();
            Data.UpdateAllianceInstance(new List<PBViewAllianceInstance> { Fought(100) });
            AllianceAdvLevelInfoFrame info = AllianceAdvLevelInfoFrame.Instance;
            info.IslandIndex = 0;
            info.LevelIndex = 0;
            info.State = AllianceAdvLevelInfoFrame.MSG_LEVEL_IN_MAP;
            Frames.Active((int)GameFrameID.AllianceAdvLevelInfoFrame);
            // The view: its opponent template carries an avatar.
            AllianceAdvLevelInfoFrameWrapper view = info.Root.AddComponent<AllianceAdvLevelInfoFrameWrapper>();
            view.OtherInBattle = new GameObject(); view.GotoBattleBtn = new GameObject();
            view.Title = Part<UILabel>(); view.LevelDesc = Part<UILabel>(); view.OtherPlayerName = Part<UILabel>(); view.OtherPlayerIcon = Part<UISprite>();
            view.DropGrid = Part<UIGrid>(); view.DropObj = Part<VipRewardItem>(); view.OpponentGrid = Part<UIGrid>();
            view.OpponentObj = new GameObject("Opponent");
            XDataAllianceAdvHeroAvatar avatar = view.OpponentObj.AddComponent<XDataAllianceAdvHeroAvatar>();
            avatar.AvatarIcon = Part<UISprite>(); avatar.BgIcon = Part<UISprite>(); avatar.BgFrame = Part<UISprite>(); avatar.GradeIcon = Part<UISprite>(); avatar.StarIcon = Part<UISprite>();
            avatar.DeadObj = new GameObject(); avatar.BossObj = new GameObject(); avatar.HpProgress = Part<UIProgressBar>();
            view.OpponentObj.AddComponent<AllianceAdvHeroAvatar>();

            using (Answer(PBBaseMessage.Action.AllianceGetInstanceList, r => r.allianceGetInstanceList.response.allianceInstance.Add(Fought(40))))
                Alliance(PBBaseMessage.Action.AllianceGetInstanceList, "SendPBAllianceGetInstanceViewMessage", Island, null);

            Transform shown = view.OpponentGrid.transform.GetChild(view.OpponentGrid.transform.childCount - 1);
            XDataAllianceAdvHeroAvatar boss = shown.GetComponent<XDataAllianceAdvHeroAvatar>();
            Assert.Equal(0.4f, boss.HpProgress.value, 3);
            Assert.False(boss.DeadObj.activeSelf);
            NoExceptions();
        }

        [Fact]
        public void ResetOpensTheIslandAgainAndFetchesItsView()
        {
            InAlliance();
            Islands();
            City.mojo = 100;
            Frames.Active((int)GameFrameID.AllianceAdventureFrame);
            AllianceAdventureFrame.Instance.IslandIndex = 0;
            PBBaseMessage reset = Request(PBBaseMessage.Action.AllianceInstanceOpen, () => Client.Send(new GUIMsg("AllianceAdvReset")));
            PBBaseMessage view = Client.WaitFor(PBBaseMessage.Action.AllianceGetInstanceList, Client.ReceivedCount - 1);

            Assert.True(reset.allianceInstanceOpen.request.isReset);
            Assert.Equal(Island, reset.allianceInstanceOpen.request.instanceId);
            Assert.Equal(Island, view.allianceGetInstanceList.request.instanceId);
            NoExceptions();
        }

        [Fact]
        public void FightAsksToPrepareTheLevelChosen()
        {
            InAlliance();
            Islands();
            Data.UpdateAllianceInstance(new List<PBViewAllianceInstance> { Fought(100) });
            AllianceAdvLevelInfoFrame info = AllianceAdvLevelInfoFrame.Instance;
            info.IslandIndex = 0;
            info.LevelIndex = 0;
            info.State = AllianceAdvLevelInfoFrame.MSG_LEVEL_IN_MAP;
            Frames.Active((int)GameFrameID.AllianceAdvLevelInfoFrame);
            Client.Send(new GUIMsg("GotoBattleBtn"));
            Assert.True(Frames.IsActive((int)GameFrameID.FightHeroPrepare));
        }

        [Fact]
        public void RewardListForTheLeaderHoldsTheDropsTheServerKeeps()
        {
            InAlliance();
            Frames.Active((int)GameFrameID.AllianceMainFrame);
            Client.Send(new GUIMsg("AllianceAllocReward"));
            GUIFrame rewards = Frame(GameFrameID.AllianceInstanceRewardFrame);
            Assert.True(rewards.IsActive);
            AllianceInstanceRewardFrameWrapper view = rewards.Root.AddComponent<AllianceInstanceRewardFrameWrapper>();
            view.Title = Part<UILabel>();
            view.ViceTitle = new GameObject();
            using (Answer(PBBaseMessage.Action.AllianceInstanceGetDrops, r => r.allianceInstanceGetDrops.response.rewards.AddRange(new[] { new PBViewReward { type = 40000001, count = 3 }, new PBViewReward { type = 40000002, count = 0 } })))
                Request(PBBaseMessage.Action.AllianceInstanceGetDrops, () => view.SendMessage("InitUI", (bool)Get(rewards, "IsAlloc")));

            Assert.Equal(new Dictionary<int, int> { { 40000001, 3 } }, (Dictionary<int, int>)Get(view, "rewards"));
            NoExceptions();
        }

        [Fact]
        public void RewardsApplyAndTheLeaderDistributes()
        {
            InAlliance();
            City.allianceDrops.Clear();
            AllianceInstanceRewardItem reward = new GameObject("Reward").AddComponent<AllianceInstanceRewardItem>();
            reward.CurGid = 40000001;
            PBBaseMessage apply = Request(PBBaseMessage.Action.AllianceInstanceDropApply, () => reward.SendMessage("OnApply"));
            Assert.Equal(40000001, apply.allianceInstanceDropApply.request.rewardGid);

            Frames.Active((int)GameFrameID.AllianceAdvAllocMemberListFrame);
            AllianceAdvAllocMemberItem member = new GameObject("Member").AddComponent<AllianceAdvAllocMemberItem>();
            member.Name = Part<UILabel>(); member.Lv = Part<UILabel>(); member.Icon = Part<UISprite>(); member.HeroIcon = new GameObject(); member.ButtonObj = new GameObject(); member.TitleObj = new GameObject(); member.Title2Obj = new GameObject();
            member.SendMessage("InitiateByData", new AllianceAdvAllocMemberItemData(40000001, MemberId));
            member.OnConfirm();
            PBBaseMessage dist = Request(PBBaseMessage.Action.AllianceInstanceDropDist, () => Client.Send(new GUIMsg("CommonDialogFeature1")));

            Assert.Equal(MemberId, dist.allianceInstanceDropDist.request.userId);
            Assert.Equal(40000001, dist.allianceInstanceDropDist.request.rewardGid);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceAdvAllocMemberListFrame));
            NoExceptions();
        }

        [Fact]
        public void DistributionLogOpensWithTheListTheServerKeeps()
        {
            InAlliance();
            Frames.Active((int)GameFrameID.AllianceAdventureFrame);
            using (Answer(PBBaseMessage.Action.AllianceInstanceGetDropsDistList, r => r.allianceInstanceGetDropsDistList.response.dropList.Add(new PBViewAllianceInstanceDropDistr())))
                Request(PBBaseMessage.Action.AllianceInstanceGetDropsDistList, () => Client.Send(new GUIMsg("ButtonAllocLogMsg")));

            Assert.Single(Data.DistrList);
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceAdventureAllocLogFrame));
            NoExceptions();
        }

        [Fact]
        public void MemberRankAsksForTheIslandShown()
        {
            InAlliance();
            Islands();
            Frames.Active((int)GameFrameID.AllianceAdventureFrame);
            AllianceAdventureFrame.Instance.IslandIndex = 0;
            Client.Send(new GUIMsg("AllianceAdvMemberRankBtn"));
            Component view = Frame(GameFrameID.AllianceAdventureMemberRankFrame).Root.AddComponent(Class("AllianceAdventureMemberRankFrameWrapper"));
            PBBaseMessage sent = Request(PBBaseMessage.Action.AllianceInstanceGetMemberRank, () => view.SendMessage("InitDamageList"));

            Assert.Equal(Island, sent.allianceInstanceGetMemberRank.request.instanceId);
            NoExceptions();
        }

        [Fact]
        public void PersonRankAsksForTheLevelShown()
        {
            InAlliance();
            Islands();
            Data.UpdateAllianceInstance(new List<PBViewAllianceInstance> { Fought(100) });
            AllianceAdvLevelInfoFrame.Instance.IslandIndex = 0;
            AllianceAdvLevelInfoFrame.Instance.LevelIndex = 0;
            Frames.Active((int)GameFrameID.AllianceAdvLevelInfoFrame);
            Client.Send(new GUIMsg("PersonRankBtn"));
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceAdventurePersonRankFrame));
            Component view = Frame(GameFrameID.AllianceAdventurePersonRankFrame).Root.AddComponent(Class("AllianceAdventurePersonRankFrameWrapper"));
            PBBaseMessage sent = Request(PBBaseMessage.Action.AllianceInstanceGetTotalRank, () => view.SendMessage("InitDamageList", Level));

            Assert.Equal(Level, sent.allianceInstanceGetTotalRank.request.levelId);
            NoExceptions();
        }

        internal static T Part<T>() where T : Component
        {
            return new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }
}
