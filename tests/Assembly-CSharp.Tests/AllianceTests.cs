/*
 * Drives the alliance screens with simulated taps and typed text against the running game client,
 * then checks the requests sent, the labels shown and the data the client keeps. Each test first
 * calls Fresh or InAlliance to put the city at rest. InAlliance also makes the player leader of a
 * two-member alliance, which the Standing hook returns for every detail fetch. Answer installs
 * reply fillers that run after Standing, and a using block puts Standing back alone. Request marks
 * the received count, runs the tap, then waits for the first request of the action after that
 * mark. The constructor snapshots the player's alliance fields, and Dispose restores them and
 * fails the test if any exception was logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LBE.Data;
using LittleEmpire2;
using LittleEmpire2.GameLogic.City;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Operation;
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
    /// The alliance's jobs, from their views' buttons (PlayerInput's taps) through the sender, the
    /// server's stand-in and the handler, to what the views show and the client holds.
    /// </summary>
    public class AllianceTests : IDisposable
    {
        /// <summary>
        /// AllianceKey is the key of the alliance InAlliance builds, MemberId is Bob's id and
        /// ApplicantId is Carl's id; many assertions expect these exact values in the requests
        /// sent.
        /// </summary>
        const long MemberId = 7002, ApplicantId = 7003, AllianceKey = 9001;
        // The game data's artifact: the alliances' icon; the player's alliance town; the game data's
        // alliance adventure: its island, its level, the level's boss and the island's reward.
        const int Icon = 31000001, TownKey = 29, Island = 601, Level = 60101, Boss = 20000001, Drop = 50000003;

        /// <summary>
        /// These getters read through the shared client or App.Game on every access, so each use
        /// sees the current game state rather than a value captured when the class was built.
        /// </summary>
        internal static GameClient Client { get { return GameClient.Shared; } }
        internal static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        internal static PBViewUser City { get { return App.Game.DataSysMgr.DataSysUser.ViewUser; } }
        /// <summary>
        /// The data system is looked up by DS_ALLIANCE and cast; the cast throws if that id maps to
        /// another data system type.
        /// </summary>
        static DataSysAlliance Data { get { return (DataSysAlliance)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE); } }
        /// <summary>The player, the leader of the alliance in these tests.</summary>
        static long Me { get { return City.userInfo.id; } }

        // Many of the program's classes are internal: their public members are reached by name.
        const BindingFlags Any = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance;

        /// <summary>
        /// Reads a public static or instance member by name, trying a field first and then a
        /// property, so a field and a property of the same name resolve to the field.
        /// </summary>
        internal static object Get(object target, string name)
        {
            // A Type argument is taken as the type whose statics are read, with a null owner; any
            // other object is read through its runtime type, so Get(typeof(X), name) reaches X's
            // static members.
            Type type = target as Type ?? target.GetType();
            object owner = target is Type ? null : target;
            FieldInfo field = type.GetField(name, Any);
            return field != null ? field.GetValue(owner) : type.GetProperty(name, Any).GetValue(owner);
        }

        /// <summary>
        /// The alliance the server holds for the player: its detail is what the main view fetches.
        /// </summary>
        static void Standing(PBBaseMessage request, PBBaseMessage reply)
        {
            // Only the detail fetch's reply is changed, and only while held is set; with held null
            // the reply keeps whatever detail the server built, which is how tests leave the
            // player in no alliance.
            if (request.action == PBBaseMessage.Action.AllianceFetchDetail && held != null) reply.allianceFetchDetail.response.allianceData = held;
        }

        /// <summary>
        /// Static so that the static Standing hook, installed on the shared server, can reach it;
        /// InAlliance sets it, some tests swap or null it, and Dispose nulls it.
        /// </summary>
        static PBViewAlliance held;

        /// <summary>Fills the server's reply to each request of the action until disposed.</summary>
        internal static IDisposable Answer(PBBaseMessage.Action action, Action<PBBaseMessage> fill)
        {
            // The filler runs after Standing, so on a detail fetch it can overwrite what Standing
            // put in; requests of other actions get only Standing's treatment and the filler never
            // sees them.
            Client.Server.Answering = (request, reply) => { Standing(request, reply); if (request.action == action) fill(reply); };
            // Disposal installs Standing, not the hook that was active before, so nested Answer
            // scopes do not stack: ending an inner scope also drops the outer filler.
            return new Undo(() => Client.Server.Answering = Standing);
        }

        /// <summary>Fills the server's replies, seeing each request, until disposed.</summary>
        internal static IDisposable Answer(Action<PBBaseMessage, PBBaseMessage> fill)
        {
            // Unlike the overload above, this filler sees every request whatever its action and
            // decides from the request itself what to fill; it still runs after Standing.
            Client.Server.Answering = (request, reply) => { Standing(request, reply); fill(request, reply); };
            return new Undo(() => Client.Server.Answering = Standing);
        }

        /// <summary>
        /// Wraps an action so a using block can end an Answer scope; each Dispose call runs the
        /// action again.
        /// </summary>
        sealed class Undo : IDisposable
        {
            readonly Action undo;
            public Undo(Action undo) { this.undo = undo; }
            public void Dispose() { undo(); }
        }

        /// <summary>The city at rest (its main view and no other frame), no request under way, nothing logged yet.</summary>
        internal static void Fresh()
        {
            Assert.NotNull(Client);
            // AtRest brings the client back to the city at rest, and the run then waits until the
            // HTTP manager is idle, so no reply to an earlier request arrives during this test.
            Client.AtRest();
            Client.RunUntil(() => App.HttpManager.State == LittleEmpire2.Base.Network.Http.HttpManagerBase.SendingState.Idle);
            // Two more frames pass before the hook and the log are reset, so anything logged in
            // those frames is cleared too.
            Client.RunFrames(2);
            // Standing is installed even before InAlliance sets held; until then it leaves every
            // reply alone.
            Client.Server.Answering = Standing;
            // Clearing the log here means NoExceptions in Dispose counts only what this test
            // raised.
            Client.Exceptions.Clear();
        }

        // What the tests change of the player's data, put back after each.
        readonly PBViewAlliance alliance;
        readonly PBViewAllianceMember member;
        /// <summary>
        /// The two lists are copied, not kept as references, because the tests clear and fill
        /// City.userAppAlliance and City.allianceDrops in place; Dispose refills those same list
        /// objects from these copies.
        /// </summary>
        readonly List<PBViewAllianceSimple> applied;
        readonly List<int> drops;
        readonly int level;

        /// <summary>
        /// xUnit builds a new instance for each test, so this snapshot is taken before every test
        /// body and Dispose restores it afterwards.
        /// </summary>
        public AllianceTests()
        {
            Assert.NotNull(Client);
            alliance = City.alliance;
            member = City.allianceMember;
            applied = new List<PBViewAllianceSimple>(City.userAppAlliance);
            drops = new List<int>(City.allianceDrops);
            level = City.level;
        }

        /// <summary>The player leads an alliance of two, with one applicant, as the login gives it.</summary>
        static void InAlliance()
        {
            Fresh();
            // The player's applications are emptied so no alliance reads as already applied to;
            // one test adds an application back on purpose.
            City.userAppAlliance.Clear();
            // held and City.alliance are one object here, so anything the client changes in its
            // alliance also changes what Standing answers with on the next fetch, until a test
            // assigns held separately.
            City.alliance = held = new PBViewAlliance { allianceSimple = new PBViewAllianceSimple { key = AllianceKey, allianceName = "Lions", icon = Icon, memberCount = 2 } };
            // The player goes in as members[0] with the LEADER title and Bob as members[1] with
            // MEMBER; later tests change Bob's title through members[1] and find him at item1 of
            // the member grid.
            City.alliance.members.Add(new PBViewAllianceMember { id = Me, name = City.userInfo.name, title = (int)LittleEmpire2.GameLogic.AllianceTitle.LEADER });
            City.alliance.members.Add(new PBViewAllianceMember { id = MemberId, name = "Bob", title = (int)LittleEmpire2.GameLogic.AllianceTitle.MEMBER });
            // Carl is the one applicant, so the requests list has a single row and both deny paths
            // name only his id.
            City.alliance.applicant.Add(new PBViewUserSimple { id = ApplicantId, name = "Carl" });
            // allianceMember is the same object as members[0], so the player's own entry and title
            // are one instance.
            City.allianceMember = City.alliance.members[0];
        }

        /// <summary>
        /// The server answers plainly again for the other tests, no alliance frame stays open, the
        /// player's data is as it was, and nothing was logged since the test began.
        /// </summary>
        public void Dispose()
        {
            // Both the alliance Standing serves and the hook itself are dropped, so later tests of
            // other classes get the server's plain replies.
            held = null;
            Client.Server.Answering = null;
            // AtRest runs before the data is put back, while the frames this test left open still
            // see its data.
            Client.AtRest();
            City.alliance = alliance;
            City.allianceMember = member;
            // The applications and drops are cleared and refilled in place, keeping the same list
            // instances that City exposes.
            City.userAppAlliance.Clear();
            City.userAppAlliance.AddRange(applied);
            City.allianceDrops.Clear();
            City.allianceDrops.AddRange(drops);
            City.level = level;
            Data.Clear();
            // The icon chooser picks a new alliance's icon again, as it does from the start.
            AllianceIconChooseFrame.OpenType = 0;
            // Runs last, so an exception logged during any of the restore steps above also fails
            // the test.
            NoExceptions();
        }

        internal static void NoExceptions()
        {
            // The assertion message joins every logged exception on its own line, so a failure
            // shows all of them, not only the first.
            Assert.True(Client.Exceptions.Count == 0, string.Join("\n", Client.Exceptions));
        }

        internal static GUIFrame Frame(GameFrameID id)
        {
            // The frame manager keys frames by int, so the GameFrameID value is cast before the
            // lookup.
            return Frames.GetFrame((int)id);
        }

        internal static PBBaseMessage Request(PBBaseMessage.Action action, Action send)
        {
            // The count is read before send, so WaitFor matches only a request of this action that
            // arrives after the mark; an earlier request of the same action, such as the detail
            // fetch from OpenMain, cannot satisfy it.
            int mark = Client.ReceivedCount;
            send();
            return Client.WaitFor(action, mark);
        }

        /// <summary>The text of the label at the path, in the views shown.</summary>
        internal static string Text(string path)
        {
            // With a leading slash the path starts at a root object; if the object or its UILabel
            // is missing, the null result throws and the test fails.
            return GameObject.Find("/" + path).GetComponent<UILabel>().text;
        }

        static string Toast()
        {
            // Reads the message of the toast shown last; with no toast present, Text throws.
            return Text("ToastUI(Clone)/MessageLabel");
        }

        static void Tap(string path)
        {
            // Taps go through PlayerInput, so the button's handlers run as they do for the
            // player's touch, not through a direct method call.
            PlayerInput.Tap(path);
        }

        /// <summary>
        /// The player's alliance town tapped in the city (the tap's ray, which the stand-in's physics
        /// does not cast, selects it), then the button of the menu it opens.
        /// </summary>
        static void Town(string button)
        {
            // The cast throws outside the city. When another operation manager is active,
            // ToNormalOperation switches back first so that SelectBuilding can run on a
            // BuildingOperationMgr.
            BuildingState city = (BuildingState)App.Game.GameStateMgr.ActiveState;
            if (!(App.Game.LogicSceneMgr.OperationMgr is BuildingOperationMgr)) city.ToNormalOperation();
            ((BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(App.Game.LogicSceneMgr.GetObjByServerId(TownKey));
            // The building menu's buttons are reached by name: ButtonFeature is the alliance,
            // ButtonFeature2 the war overview and ButtonFeature4 the adventure field.
            Tap("BuildingMenuSelect(Clone)/Camera/Anchor/Panel/MenuPos/" + button);
        }

        /// <summary>
        /// Root path of the alliance main view; the constants and paths built on it only append
        /// child names.
        /// </summary>
        const string Main = "AllianceMainUI(Clone)/";

        /// <summary>The alliance's main view, opened from the town: it fetches the alliance.</summary>
        static void OpenMain()
        {
            // Waits for the detail fetch the town's button sends, which Standing answers with
            // held; the two frames after it pass before the tests read the main view.
            Request(PBBaseMessage.Action.AllianceFetchDetail, () => Town("ButtonFeature"));
            Client.RunFrames(2);
        }

        [Fact]
        public void MainViewsAllianceButtonOpensTheAccountRegistration()
        {
            Fresh();
            // Fresh alone, without InAlliance, keeps the player's data as the login gave it; the
            // top-left alliance button then opens the account registration frame, and its Close
            // button shuts it again.
            Tap("MainUI(Clone)/Camera/Panel/TopLeft/ButtonAlliance");
            Assert.True(Frames.IsActive((int)GameFrameID.AccountRegisterFrame));
            Tap("AccountRegisterUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.AccountRegisterFrame));
        }

        // The alliance list, search, create, apply

        [Fact]
        public void ListByRankOpensTheListWithTheRanking()
        {
            InAlliance();
            OpenMain();
            // Only the rank reply gets the single alliance named Top; the detail fetch from
            // OpenMain has already completed by then.
            using (Answer(PBBaseMessage.Action.AllianceGetRank, r => r.allianceGetRank.response.allianceData.Add(new PBViewAllianceSimple { key = 1, allianceName = "Top", rank = 1, icon = Icon })))
                Request(PBBaseMessage.Action.AllianceGetRank, () => Tap(Main + "RankList"));
            // The list shows the ranking it was opened with a moment later.
            Client.RunUntil(() => GameObject.Find("/AllianceListUI(Clone)/Rank/List/Grid/item0") != null);
            Client.RunFrames(2);

            // The data system's rank list and the list view's first row both hold the reply's one
            // alliance.
            Assert.Equal("Top", Data.TempRankList.Single().allianceName);
            Assert.Equal("Top", Text("AllianceListUI(Clone)/Rank/List/Grid/item0/Name"));
        }

        [Fact]
        public void RandomListRowOpensTheAllianceToApplyAndCancel()
        {
            InAlliance();
            // With no alliance set and none held, the detail reply carries none, and the town's
            // button opens the alliance list instead of the main view.
            City.alliance = held = null;
            Town("ButtonFeature");
            Client.RunFrames(2);
            // owls is kept in a variable because the same object is later added to the player's
            // applications, where the information view can find it by that key.
            var owls = new PBViewAllianceSimple { key = 4, allianceName = "Owls", icon = Icon, leaderName = "Olga" };
            using (Answer(PBBaseMessage.Action.AllianceRefresh, r => r.allianceRefresh.response.allianceData.Add(owls)))
                Request(PBBaseMessage.Action.AllianceRefresh, () => Tap("AllianceListUI(Clone)/Refresh"));
            Client.RunFrames(2);
            const string row = "AllianceListUI(Clone)/Random/List/Grid/item0";
            Assert.Equal("Owls", Text(row + "/Name"));

            // Tapping the row opens the information view for Owls, showing the leader named in the
            // refresh reply.
            Tap(row);
            Assert.Equal("Olga", Text("AllianceInformationUI(Clone)/Leader"));
            // Apply sends the alliance's key, 4, and closes the information view, which the next
            // assertion checks.
            PBBaseMessage apply = Request(PBBaseMessage.Action.AllianceRequestJoin, () => Tap("AllianceInformationUI(Clone)/Apply"));
            Assert.Equal(4L, apply.allianceRequestJoin.request.allianceId);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceInformationFrame));

            // The server keeps the application: the alliance's view offers to cancel it.
            City.userAppAlliance.Add(owls);
            // The same row now reopens the view with the cancel button in place of Apply; its
            // request names key 4 again.
            Tap(row);
            PBBaseMessage cancel = Request(PBBaseMessage.Action.AllianceCancelRequestJoin, () => Tap("AllianceInformationUI(Clone)/DeApply"));
            Assert.Equal(4L, cancel.allianceCancelRequestJoin.request.allianceId);
        }

        [Fact]
        public void SearchShowsTheAllianceFoundOrTellsNoneWas()
        {
            InAlliance();
            City.alliance = held = null;
            Town("ButtonFeature");
            // The typed text is what Find sends as the request's name, as the first assertion
            // after it checks.
            PlayerInput.Type("AllianceListUI(Clone)/Search", "Wolves");
            PBBaseMessage sent;
            using (Answer(PBBaseMessage.Action.AllianceSearchName, r => r.allianceSearchName.response.alliance = new PBViewAllianceSimple { key = 3, allianceName = "Wolves", icon = Icon }))
                sent = Request(PBBaseMessage.Action.AllianceSearchName, () => Tap("AllianceListUI(Clone)/Find"));

            Assert.Equal("Wolves", sent.allianceSearchName.request.name);
            Assert.Equal("Wolves", Text("AllianceInformationUI(Clone)/Name"));

            // Closing the information view returns to the list, so a second search can be typed
            // and sent.
            Tap("AllianceInformationUI(Clone)/Close");
            PlayerInput.Type("AllianceListUI(Clone)/Search", "Nobody");
            // A null response means no alliance was found; the information view then stays closed.
            using (Answer(PBBaseMessage.Action.AllianceSearchName, r => r.allianceSearchName.response = null))
                Request(PBBaseMessage.Action.AllianceSearchName, () => Tap("AllianceListUI(Clone)/Find"));
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceInformationFrame));
        }

        [Fact]
        public void CreateSendsTheNameSignAndIconChosenThenOpensTheAlliance()
        {
            InAlliance();
            // In no alliance yet: the one created is what the server gives from then on.
            PBViewAlliance bears = held;
            City.alliance = held = null;
            Town("ButtonFeature");
            Tap("AllianceListUI(Clone)/Create");
            // The game data's price of an alliance, which the player's diamonds cover.
            Assert.Equal("50", Text("AllianceCreateUI(Clone)/Cost"));
            PlayerInput.Type("AllianceCreateUI(Clone)/Name", "Bears");
            PlayerInput.Type("AllianceCreateUI(Clone)/Announcement", "Welcome");
            // The icon button opens the icon chooser; three frames let its grid build before its
            // first icon is tapped.
            Tap("AllianceCreateUI(Clone)/Icon");
            Client.RunFrames(3);
            // Picking the first icon closes the chooser and sets the create view's icon, which the
            // create request later carries as Icon.
            Tap("AllianceIconChooseUI(Clone)/List/Grid/item0/Icon0");
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceIconChooseFrame));

            // held is restored before Create, so the detail fetched after creation carries an
            // alliance and the main view opens in place of the create view.
            held = bears;
            PBBaseMessage sent = Request(PBBaseMessage.Action.AllianceCreate, () => Tap("AllianceCreateUI(Clone)/Create"));

            Assert.Equal("Bears", sent.allianceCreate.request.name);
            Assert.Equal("Welcome", sent.allianceCreate.request.sign);
            Assert.Equal(Icon, sent.allianceCreate.request.icon);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceCreateFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceMainFrame));
        }

        // The player's alliance

        [Fact]
        public void MainViewShowsTheAllianceFetchedOnOpening()
        {
            InAlliance();
            // held is a new object here, separate from City.alliance, so the sign Roar can reach
            // City.alliance only through the fetch; the first assertion checks exactly that.
            held = new PBViewAlliance { allianceSimple = new PBViewAllianceSimple { key = AllianceKey, allianceName = "Lions", sign = "Roar", icon = Icon, memberCount = 2 } };
            // The members are the same objects as City.alliance's, so the grid still lists the
            // player at item0 and Bob at item1.
            held.members.AddRange(City.alliance.members);
            OpenMain();

            Assert.Equal("Roar", City.alliance.allianceSimple.sign);
            Assert.Equal("Lions", Text(Main + "Name"));
            Assert.Equal("Roar", GameObject.Find("/" + Main + "Desc").GetComponent<UIInput>().value);
            Assert.Equal("Bob", Text(Main + "Members/Grid/item1/Name"));
        }

        [Fact]
        public void LeaderChangesTheIcon()
        {
            InAlliance();
            OpenMain();
            // From the main view the same chooser opens, but in a mode where picking an icon sends
            // a change-icon request at once; Dispose resets that mode through OpenType.
            Tap(Main + "Icon");
            Client.RunFrames(3);
            PBBaseMessage icon = Request(PBBaseMessage.Action.AllianceChangeIcon, () => Tap("AllianceIconChooseUI(Clone)/List/Grid/item0/Icon0"));

            Assert.Equal(Icon, icon.allianceChangeIcon.request.icon);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceIconChooseFrame));
        }

        [Fact]
        public void ClosingTheMainViewSendsTheSignatureTheLeaderTyped()
        {
            InAlliance();
            OpenMain();
            // Nothing is sent while typing: Request waits for the signature update only after
            // Close is tapped, and it must carry the typed text.
            PlayerInput.Type(Main + "Desc", "Be brave");
            PBBaseMessage sign = Request(PBBaseMessage.Action.AllianceUpdateSignature, () => Tap(Main + "Close"));

            Assert.Equal("Be brave", sign.allianceUpdateSignature.request.signature);
        }

        /// <summary>
        /// Path to the first applicant row in the requests list, under its cloned grid.
        /// </summary>
        const string Applicant = "RequestListUI(Clone)/List/Grid(Clone)/Item(Clone)";

        /// <summary>The applicants' list, opened from the management board of the main view.</summary>
        static void Applicants()
        {
            InAlliance();
            OpenMain();
            // The management tap shows the board, and its Apply button opens the requests list
            // with Carl, the applicant InAlliance added.
            Tap(Main + "Management");
            Tap(Main + "Board/Apply");
        }

        [Fact]
        public void AcceptingAnApplicantFromItsRowSendsTheAllowRequest()
        {
            Applicants();
            Assert.Equal("Carl", Text(Applicant + "/Name"));
            // Tapping the row first fetches the applicant's panel, and the reply names Carl so the
            // interaction view opens for him; its friend button then sends the allow request with
            // his id.
            using (Answer(PBBaseMessage.Action.GetFriendPannel, r => r.getFriendPannel.response.user = new PBViewUserSimple { id = ApplicantId, name = "Carl" }))
                Request(PBBaseMessage.Action.GetFriendPannel, () => Tap(Applicant));
            PBBaseMessage allow = Request(PBBaseMessage.Action.AllianceAllowRequest, () => Tap("PlayerInteractionUI(Clone)/BtnFriend"));

            Assert.Equal(ApplicantId, allow.allianceAllowRequest.request.targetId);
        }

        [Fact]
        public void DenyingApplicantsNamesOneOrAll()
        {
            Applicants();
            // The row's delete and the delete-all button both send the deny action; with one
            // applicant each carries a list holding only Carl's id.
            PBBaseMessage one = Request(PBBaseMessage.Action.AllianceDenyRequest, () => Tap(Applicant + "/BtnDel"));
            PBBaseMessage all = Request(PBBaseMessage.Action.AllianceDenyRequest, () => Tap("RequestListUI(Clone)/DelAll"));

            Assert.Equal(new[] { ApplicantId }, one.allianceDenyRequest.request.targetId);
            Assert.Equal(new[] { ApplicantId }, all.allianceDenyRequest.request.targetId);
        }

        [Fact]
        public void LeaderPromotesDemotesHandsOverAndKicksTheMemberChosen()
        {
            InAlliance();
            OpenMain();
            const string board = "AllianceHostDashBoardUI(Clone)/";
            const string bob = Main + "Members/Grid/item1";
            // Tapping Bob's row in the member grid opens the leader's dashboard for him, showing
            // his name.
            Tap(bob);
            Assert.Equal("Bob", Text(board + "Name"));
            // Promotion sends Bob's id and closes the dashboard, so each later action reopens it
            // with another tap on his row.
            PBBaseMessage promote = Request(PBBaseMessage.Action.AlliancePromotion, () => Tap(board + "Promotion"));
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceHostDashBoardFrame));

            // The server made him vice-leader.
            City.alliance.members[1].title = (int)LittleEmpire2.GameLogic.AllianceTitle.VICELEADER;
            // Bob's title was set by hand on City.alliance, so the dashboard opened next sees him
            // as vice-leader and its demotion sends his id.
            Tap(bob);
            PBBaseMessage demote = Request(PBBaseMessage.Action.AllianceDemotion, () => Tap(board + "Demotion"));
            Tap(bob);
            // Transfer and Kick ask first in the common dialog; only its Sure button sends the
            // request.
            Tap(board + "Transfer");
            PBBaseMessage chief = Request(PBBaseMessage.Action.AllianceChangeAllianceChief, () => Tap("CommonDialogUI(Clone)/Btn1/Sure"));
            // Bob is made a plain member again before the kick.
            City.alliance.members[1].title = (int)LittleEmpire2.GameLogic.AllianceTitle.MEMBER;
            Tap(bob);
            Tap(board + "Kick");
            PBBaseMessage kick = Request(PBBaseMessage.Action.AllianceDismiss, () => Tap("CommonDialogUI(Clone)/Btn1/Sure"));

            Assert.Equal(MemberId, promote.alliancePromotion.request.targetId);
            Assert.Equal(MemberId, demote.allianceDemotion.request.targetId);
            Assert.Equal(MemberId, chief.allianceChangeAllianceChief.request.targetUserId);
            // The kick sends the dismiss action with Bob's id, the same action that leaving sends
            // with the player's own id.
            Assert.Equal(MemberId, kick.allianceDismiss.request.targetKey);
            // A kick refreshes the open alliance, it does not close it.
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceMainFrame));
        }

        [Fact]
        public void LeavingAsksThenSendsTheOwnIdAndClosesTheAlliance()
        {
            InAlliance();
            // Removing Bob leaves the leader alone, the case in which Quit asks for confirmation
            // instead of refusing.
            City.alliance.members.RemoveAt(1);
            OpenMain();
            Tap(Main + "Quit");
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));

            // The dialog's second button row confirms; it sends dismiss with the player's id and
            // closes both the dialog and the main view.
            PBBaseMessage leave = Request(PBBaseMessage.Action.AllianceDismiss, () => Tap("CommonDialogUI(Clone)/Btn2/Feature2"));

            Assert.Equal(Me, leave.allianceDismiss.request.targetKey);
            Assert.False(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceMainFrame));
        }

        [Fact]
        public void LeaderMayNotLeaveWhileMembersRemain()
        {
            InAlliance();
            OpenMain();
            // The mark is taken before Quit, so the later check covers only requests the tap could
            // have sent.
            int mark = Client.ReceivedCount;
            Tap(Main + "Quit");
            // The frames and the idle wait give any request time to go out before its absence is
            // asserted.
            Client.RunFrames(5);
            Client.RunUntil(() => App.HttpManager.State == LittleEmpire2.Base.Network.Http.HttpManagerBase.SendingState.Idle);

            // With Bob still a member, Quit shows the game text text_1200 as a toast, opens no
            // dialog, sends no dismiss and leaves the main view open.
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1200"), Toast());
            Assert.False(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            Assert.Empty(Client.Requests(PBBaseMessage.Action.AllianceDismiss, mark));
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceMainFrame));
        }

        [Fact]
        public void AllianceMailGoesToTheAllianceShownAsReceiver()
        {
            InAlliance();
            OpenMain();
            // The Mail button opens the compose view addressed to the alliance by name; one frame
            // passes before the receiver label is read.
            Tap(Main + "Mail");
            Client.RunFrames(1);
            Assert.Equal("Lions", Text("MailCompose2UI(Clone)/To"));
            PlayerInput.Type("MailCompose2UI(Clone)/Title", "Meeting");
            PlayerInput.Type("MailCompose2UI(Clone)/Content", "Tonight");

            PBBaseMessage sent = Request(PBBaseMessage.Action.SendAllianceMail, () => Tap("MailCompose2UI(Clone)/Send"));

            // The receiver id is the alliance's key, not a player's id, and sending closes the
            // compose view.
            Assert.Equal(AllianceKey, sent.sendAllianceMail.request.receiverId);
            Assert.Equal("Meeting", sent.sendAllianceMail.request.title);
            Assert.Equal("Tonight", sent.sendAllianceMail.request.content);
            Assert.False(Frames.IsActive((int)GameFrameID.MailComposeFrame));
        }

        [Fact]
        public void AllianceLogShowsNewEntriesAndAsksFromTheLatest()
        {
            InAlliance();
            // The detail reply's common response carries two log entries, 41 then 40, so the
            // newest comes first.
            using (Answer(PBBaseMessage.Action.AllianceFetchDetail, r => r.allianceFetchDetail.commonResponse.create = new PBViewCreate { allianceLog = { new PBViewAllianceLog { logId = 41, textId = "text_1" }, new PBViewAllianceLog { logId = 40, textId = "text_1" } } }))
                OpenMain();
            Tap(Main + "Report");
            Client.RunFrames(2);

            var log = LittleEmpire2.GameLogic.Controller.AllianceReportController.Instance;
            // Entries below 40 that the controller already held are filtered out; the two from the
            // reply must come out as 40 then 41.
            Assert.Equal(new long[] { 40, 41 }, log.Data.Select(e => e.logId).Where(id => id >= 40));
            // The view shows one report item per entry the controller holds.
            Assert.Equal(log.Data.Count, GameObject.Find("/AllianceReportUI(Clone)/List/Grid").GetComponentsInChildren<AllianceReportItem>().Length);
            Tap("AllianceReportUI(Clone)/Close");
            Tap(Main + "Close");
            // The second fetch's common request carries the newest log id the client has, which
            // must be at least 41.
            PBBaseMessage next = Request(PBBaseMessage.Action.AllianceFetchDetail, () => Town("ButtonFeature"));
            Assert.True(next.allianceFetchDetail.commonRequest.lastAllianceLogId >= 41);
        }

        // The war

        const string Overview = "AllianceBattleOverViewUI(Clone)/";

        [Fact]
        public void WarOverviewShowsTheOpponentAndTheFightersTheServerHolds()
        {
            InAlliance();
            // The town's second button fetches the war's member list; the reply names the opponent
            // Tigers and selects Bob by his id.
            using (Answer(PBBaseMessage.Action.AllianceWarMemberList, r => { var w = r.allianceWarMemberList.response; w.opponentAllianceName = "Tigers"; w.opponentAllianceIcon = Icon; w.countDownTime = 600; w.selectPlayer.Add(MemberId); }))
                Request(PBBaseMessage.Action.AllianceWarMemberList, () => Town("ButtonFeature2"));
            Client.RunFrames(2);

            Assert.Equal("Tigers", Text(Overview + "Opponent/Name"));
            // The reply gives only Bob's id, so his name in the overview comes from the alliance's
            // members.
            Assert.Equal("Bob", Text(Overview + "Fighters/Grid/item0/Name"));
            // The selected ids are also stored in a static of the war member item class.
            Assert.Equal(new[] { MemberId }, AllianceBattleMemberItem.AllianceSelectedMembers);
        }

        [Fact]
        public void ChosenFightersReachTheOverview()
        {
            InAlliance();
            // The alliance is put in the matching state before the overview opens, and the empty
            // member list reply leaves no fighter chosen.
            City.alliance.allianceSimple.warStatus = (int)PBViewAllianceSimple.AllianceWarStatus.AWS_MATCHING;
            // The server holds no fighters chosen yet.
            Request(PBBaseMessage.Action.AllianceWarMemberList, () => Town("ButtonFeature2"));
            Tap(Overview + "ChangeFighters");
            Client.RunFrames(3);
            const string list = "AllianceChoosePlayerToBattleUI(Clone)/Members/Grid/";
            // Both rows are tapped, the player's then Bob's, and the request lists the ids in that
            // same order.
            Tap(list + "item0");
            Tap(list + "item1");
            // As many as the game data's war takes.
            Assert.Equal("2/2", Text("AllianceChoosePlayerToBattleUI(Clone)/Count"));

            PBBaseMessage sent = Request(PBBaseMessage.Action.AllianceWarSelectPlayer, () => Tap("AllianceChoosePlayerToBattleUI(Clone)/Confirm"));
            // Two frames pass after the reply before the overview is read; it shows Bob at item1,
            // after the player.
            Client.RunFrames(2);

            Assert.Equal(new[] { Me, MemberId }, sent.allianceWarSelectPlayer.request.selectPlayer);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceChoosePlayerToBattleFrame));
            Assert.Equal("Bob", Text(Overview + "Fighters/Grid/item1/Name"));
        }

        [Fact]
        public void WarReportsTellThereAreNoneOrListThenDetailAndReplayTheFight()
        {
            InAlliance();
            // Without a filler the report list reply is empty: the client stores no reports, shows
            // text_1291 and keeps the report view closed.
            Request(PBBaseMessage.Action.AllianceWarMemberList, () => Town("ButtonFeature2"));
            Request(PBBaseMessage.Action.AllianceWarReportList, () => Tap(Overview + "Reports"));
            Assert.Empty(Data.WarReportList);
            Assert.Equal(MultilanguageMgr.GetMutiText("text_1291"), Toast());
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceBattleReportFrame));

            // The second reply holds one war, id 31, so the report view opens with a single row
            // naming the Tigers.
            var war = new PBAllianceWarReportList.PBWarSimpleView { warId = 31, opponentName = "Tigers", opponentIcon = Icon, selfScore = 3, opponentScore = 1 };
            using (Answer(PBBaseMessage.Action.AllianceWarReportList, r => r.allianceWarReportList.response.wars.Add(war)))
                Request(PBBaseMessage.Action.AllianceWarReportList, () => Tap(Overview + "Reports"));
            Client.RunFrames(2);
            Assert.Equal(31L, Data.WarReportList.Single().warId);
            Assert.Equal("Tigers", Text("AllianceBattleReportUI(Clone)/Reports/Grid/item0/Right/Name"));

            PBBaseMessage detail;
            using (Answer(PBBaseMessage.Action.AllianceWarReportDetail, r =>
            {
                // The detail reply carries both sides and one event, id 5, with Bob as the
                // attacker.
                var d = r.allianceWarReportDetail.response;
                d.self = new PBAllianceWarReportDetail.PBWarDetail { name = "Lions", icon = Icon, playerCount = 1, score = 3 };
                d.opponent = new PBAllianceWarReportDetail.PBWarDetail { name = "Tigers", icon = Icon, playerCount = 1, score = 1 };
                d.events.Add(new PBAllianceWarReportDetail.PBWarEvent { eventId = 5, type = 1, attackName = "Bob" });
            }))
                detail = Request(PBBaseMessage.Action.AllianceWarReportDetail, () => Tap("AllianceBattleReportUI(Clone)/Reports/Grid/item0/Detail"));
            Assert.Equal(31L, detail.allianceWarReportDetail.request.warId);
            Assert.Equal("Tigers", Text("AllianceBattleReportDetailUI(Clone)/Opponent/Name"));
            // The Events tab shows the event rows, with two frames passing before the first one is
            // read.
            Tap("AllianceBattleReportDetailUI(Clone)/Tabs/Events");
            Client.RunFrames(2);
            const string row = "AllianceBattleReportDetailUI(Clone)/Main/Events/List/Grid/item0/";
            Assert.Equal("Bob", Text(row + "LeftName"));

            // The event's fight, replayed in the battle scene from the reply's playback, then back
            // in the city to the report it was started from.
            PBBaseMessage replay;
            // AdventureTests builds the playback and readies the battle scene before the replay is
            // asked for.
            PlaybackData fight = AdventureTests.Playback();
            AdventureTests.BattleScene();
            using (Answer(PBBaseMessage.Action.AllianceWarReplay, r =>
            {
                var p = r.allianceWarReplay.response;
                p.attack = new PBViewUserSimple { name = "Bob", level = 3, icon = 1 };
                p.defence = new PBViewUserSimple { name = "Tom", level = 2, icon = 1 };
                p.playback = fight;
            }))
                replay = Request(PBBaseMessage.Action.AllianceWarReplay, () => Tap(row + "PlayBack"));
            // The replay request names both the war, 31, and the event, 5, taken from the rows
            // tapped.
            Assert.Equal(31L, replay.allianceWarReplay.request.warId);
            Assert.Equal(5L, replay.allianceWarReplay.request.eventId);
            // The wait ends once the battle state is active and its resources are ready; the
            // battle type then marks it as a report replay.
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is Battle3DState && Battle3DState.AllResReady);
            Battle3DState battle = (Battle3DState)App.Game.GameStateMgr.ActiveState;
            Assert.Equal(EBattle3DType.eBattleReport, Battle3DState.CurrentBattleType);
            // The battle holds exactly one playback, and it is the reply's, matched by its random
            // seed.
            Assert.Equal(fight.randomSeed, Assert.Single(battle.GetPlayback()).randomSeed);
            // The opponent name shown is the defender's, Tom, not the attacker's.
            Assert.Equal(new[] { "Tom" }, BattleMainFrame.OppoUserName);
            // The replay runs to its idle state before its quit button is tapped.
            Client.RunUntil(() => Battle3DState.eState == Battle3DState.EBattle3DRunningState.eIdle, 30);
            Tap(AdventureTests.BattleView + "PlayBackQuit");
            // Quitting goes back to the city state with the report detail view open again, still
            // showing the Tigers.
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState && Frames.IsActive((int)GameFrameID.AllianceBattleReportDetailFrame));
            Assert.Equal("Tigers", Text("AllianceBattleReportDetailUI(Clone)/Opponent/Name"));
        }

        [Fact]
        public void WarMapOpensOnTheMapTheServerSends()
        {
            InAlliance();
            City.alliance.allianceSimple.lastWarId = 30;
            // The city state is kept before the map opens, so its root's visibility can be checked
            // on the way in and out.
            BuildingState city = (BuildingState)App.Game.GameStateMgr.ActiveState;
            Request(PBBaseMessage.Action.AllianceWarMemberList, () => Town("ButtonFeature2"));
            // The map's button takes a tap a second after the last.
            Client.RunFrames(31);
            // The map reply lists both alliances; the Tigers hold one player, Tom, whose heroinfo
            // gets six values starting with Boss, passed as they stand.
            using (Answer(PBBaseMessage.Action.AllianceWarMap, r =>
            {
                var m = r.allianceWarMap.response;
                m.warId = 31;
                m.alliances.Add(new PBAllianceWarStatus { allianceId = AllianceKey, name = "Lions", score = 2 });
                var tigers = new PBAllianceWarStatus { allianceId = 9002, name = "Tigers", score = 1 };
                var tom = new PBWarPlayerInfo { userId = 8001, name = "Tom", level = 2, hp = 3 };
                tom.heroinfo.AddRange(new[] { Boss, 1, 1, 1, 1, 500 });
                tigers.players.Add(tom);
                m.alliances.Add(tigers);
            }))
                Request(PBBaseMessage.Action.AllianceWarMap, () => Tap(Overview + "Map"));

            // The map replaces the war overview rather than opening on top of it.
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceBattleOverViewFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.AllianceBattleMapFrame));
            Assert.Equal("Tigers", Text("AllianceBattleMapUI(Clone)/Opponent/Name"));
            Assert.Equal("Tom", Text("AllianceBattleMapUI(Clone)/Player/Name"));
            // The camera flies to the clan's island for a second, then hides the city scene's root.
            Client.RunFrames(40);
            Assert.False(city.root.gameObject.activeSelf);
            // The map's exit: the city shows again and the island goes once the camera is back.
            Tap("AllianceBattleMapUI(Clone)/Exit");
            // The exit takes some frames: IsInClanMap clears once it ends, and only then is the
            // root checked to be active again.
            Client.RunUntil(() => !city.IsInClanMap);
            Assert.True(city.root.gameObject.activeSelf);
        }

        // The alliance adventure (the game data's island 601 with its level 60101)

        static PBViewAllianceInstance Fought(int hp)
        {
            // One open instance of the island's level; bossType's last value is the boss's hp,
            // which the level view shows as a fraction of 100, so 40 fills the bar to 0.4.
            var inst = new PBViewAllianceInstance { instanceId = Island, levelId = Level, state = DataSysAlliance.InstStateOpen };
            inst.bossType.AddRange(new[] { Boss, 0, 0, 0, hp });
            return inst;
        }

        /// <summary>
        /// Paths to the adventure view, its level button on the island and the level's info view.
        /// </summary>
        const string Adventure = "AllianceAdventureUI(Clone)/", LevelButton = Adventure + "Canvas/Levels/LevelButton(Clone)", LevelInfo = "AllianceAdventureLevelInfo(Clone)/";

        /// <summary>
        /// The field belongs to the active city state, so it is read anew each time and the cast
        /// throws outside the city.
        /// </summary>
        static AllianceAdventureField Field { get { return ((BuildingState)App.Game.GameStateMgr.ActiveState).AllianceAdventureField; } }

        /// <summary>
        /// The alliance town's field on the city scene, entered from the town's menu, and the island
        /// tapped there: the island's levels, fighters and boss come from the server.
        /// </summary>
        static PBBaseMessage OnIsland(int bossHp)
        {
            InAlliance();
            // The islands' states, as the login's common response gives them.
            Data.UpdateAllianceInstanceState(new List<int> { Island, DataSysAlliance.InstStateOpen });
            // The town's fourth button opens the adventure view on the field, where the island's
            // button is titled by the game text alliance_instance_601.
            Town("ButtonFeature4");
            Client.RunFrames(2);
            Assert.Equal(MultilanguageMgr.GetMutiText("alliance_instance_601"), Text(Adventure + "Canvas/Islands/IslandButton(Clone)/Title"));
            // The island's one level, where the scene places it (the blank island has no place).
            Transform island = Field.transform.Find("Island");
            if (island.childCount == 0) new GameObject("Level").transform.parent = island;
            PBBaseMessage sent;
            // The island tapped: what the field's OnClick does once the tap's ray hits it (the
            // stand-in's physics casts none).
            using (Answer(PBBaseMessage.Action.AllianceGetInstanceList, r => r.allianceGetInstanceList.response.allianceInstance.Add(Fought(bossHp))))
                sent = Request(PBBaseMessage.Action.AllianceGetInstanceList, () => Field.PushToIsland(0, true));
            // blockClick stays set while the field is busy moving; the wait ends once it clears
            // and the level button exists.
            Client.RunUntil(() => !Field.blockClick && GameObject.Find("/" + LevelButton) != null);
            // The returned message lets a test check the instance id the tap asked for.
            return sent;
        }

        /// <summary>The adventure view's back button: off the island, once the camera is back over the map, off the field.</summary>
        static void LeaveField()
        {
            // Returns early when the city is not active or the adventure view is closed, so a test
            // that failed before reaching the field does not fail again in its finally block.
            if (!(App.Game.GameStateMgr.ActiveState is BuildingState) || !Frames.IsActive((int)GameFrameID.AllianceAdventureFrame)) return;
            // IslandButtons exists while on the island: the first Back leaves the island, the wait
            // lets the field settle, and the second Back leaves the field.
            if (GameObject.Find("/" + Adventure + "IslandButtons") != null) Tap(Adventure + "Back");
            Client.RunUntil(() => !Field.blockClick);
            Tap(Adventure + "Back");
        }

        [Fact]
        public void EnteringAnIslandFetchesItsLevelsAndTheLevelShowsItsBossHp()
        {
            try
            {
                PBBaseMessage sent = OnIsland(40);
                // OnIsland(40) gives the boss 40 hp; tapping the level button opens its info view
                // with the level marked as current.
                Tap(LevelButton);

                Assert.Equal(Island, sent.allianceGetInstanceList.request.instanceId);
                // The data system keeps the reply's bossType unchanged, all five values.
                Assert.Equal(new[] { Boss, 0, 0, 0, 40 }, Data.GetAllianceInstanceByInstId(Island).bossType);
                Assert.True(GameObject.Find("/" + LevelButton + "/Current") != null);
                // The game data's three fights a day, none fought yet.
                Assert.Equal(string.Format(MultilanguageMgr.GetMutiText("text_1556"), "3/3"), Text(Adventure + "ChallengeTime/Times"));
                // The boss is the last avatar among the opponents; its bar reads 40 as 0.4, within
                // three decimal places, and it is not marked dead.
                XDataAllianceAdvHeroAvatar boss = GameObject.Find("/" + LevelInfo + "Opponents").GetComponentsInChildren<XDataAllianceAdvHeroAvatar>().Last();
                Assert.Equal(0.4f, boss.HpProgress.value, 3);
                Assert.False(boss.DeadObj.activeSelf);
            }
            finally
            {
                LeaveField();
            }
            // Checked after the finally block, so it asserts that LeaveField closed the adventure
            // view.
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceAdventureFrame));
        }

        [Fact]
        public void ResetOpensTheIslandAgainAndFetchesItsView()
        {
            try
            {
                OnIsland(100);
                // The mark is taken before Reset so that WaitFor can find the instance-list
                // request that follows the open request.
                int mark = Client.ReceivedCount;
                PBBaseMessage reset = Request(PBBaseMessage.Action.AllianceInstanceOpen, () => Tap(Adventure + "Reset"));
                PBBaseMessage view = Client.WaitFor(PBBaseMessage.Action.AllianceGetInstanceList, mark);

                // The reset is sent as an open request with isReset set, and both requests name
                // island 601.
                Assert.True(reset.allianceInstanceOpen.request.isReset);
                Assert.Equal(Island, reset.allianceInstanceOpen.request.instanceId);
                Assert.Equal(Island, view.allianceGetInstanceList.request.instanceId);
            }
            finally
            {
                LeaveField();
            }
        }

        [Fact]
        public void LevelFightPlaysTheReplysArmyReportsItAndComesBackToTheIsland()
        {
            try
            {
                OnIsland(100);
                // A player past the first level, whose battle result offers its quit.
                City.level = 2;
                Tap(LevelButton);
                // Battle opens the hero choice; AdventureTests picks the hero and readies the
                // battle scene before the prepare request is sent.
                Tap(LevelInfo + "Battle");
                AdventureTests.ChooseHero();
                AdventureTests.BattleScene();
                PlaybackData enemy = AdventureTests.Playback();
                PBBaseMessage prepare;
                // The prepare reply's playback is the enemy army the level's fight is played
                // against.
                using (Answer(PBBaseMessage.Action.AllianceInstancePrepare, r => r.allianceInstancePrepare.response.playback = enemy))
                    prepare = Request(PBBaseMessage.Action.AllianceInstancePrepare, () => Tap(AdventureTests.PrepareView + "FightButton"));
                Assert.Equal(Level, prepare.allianceInstancePrepare.request.levelId);
                Assert.Equal(Island, prepare.allianceInstancePrepare.request.instanceId);

                // The level's battle against the reply's army: the player places his hero and
                // fights, and the client reports the fight it played.
                PBBaseMessage fight;
                // The fight reply's summary comes from AdventureTests.Summary with its flag set,
                // and the result frame later reads it as a win.
                using (Answer(PBBaseMessage.Action.AllianceInstanceFight, r => AdventureTests.Summary(s => r.allianceInstanceFight.response.summary = s, true)))
                    fight = Request(PBBaseMessage.Action.AllianceInstanceFight, AdventureTests.FightOnTheField);
                Assert.Equal(EBattle3DType.eAllianceInstance, Battle3DState.CurrentBattleType);
                Assert.Equal(Level, Battle3DState.CurrAllianceInstConfig.LevelId);
                Assert.Equal(Island, fight.allianceInstanceFight.request.instanceId);
                Assert.Equal(PBAllianceInstanceFight.PBResultType.WIN, fight.allianceInstanceFight.request.type);
                // The fight request reports the enemy army from the prepare reply unchanged, along
                // with a win and island 601.
                Assert.Equal(enemy.rightArmyData, fight.allianceInstanceFight.request.playback.rightArmyData);
                Assert.True(BattleResultFrame.Summary.leftWin);

                // The result's quit: back in the city, on the island the fight started from, whose
                // view is fetched again.
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BattleResultFrame));
                Client.RunFrames(60);
                // Quit on the result goes back to the city and fetches island 601's instance list
                // again.
                PBBaseMessage back = Request(PBBaseMessage.Action.AllianceGetInstanceList, () => Tap(AdventureTests.ResultView + "ResultRoot/Quit"));
                Assert.Equal(Island, back.allianceGetInstanceList.request.instanceId);
                // Once the level button shows again, the player is back on the island in the city
                // state.
                Client.RunUntil(() => GameObject.Find("/" + LevelButton) != null);
                Assert.True(App.Game.GameStateMgr.ActiveState is BuildingState);
            }
            finally
            {
                LeaveField();
            }
        }

        [Fact]
        public void PersonRankAsksForTheLevelShown()
        {
            try
            {
                OnIsland(100);
                Tap(LevelButton);
                PBBaseMessage sent;
                // The total rank reply names the first-pass alliance, Owls, and one player, Zed,
                // with his damage.
                using (Answer(PBBaseMessage.Action.AllianceInstanceGetTotalRank, r => { r.allianceInstanceGetTotalRank.response.alliance = new PBViewAllianceInstanceRank { allianceName = "Owls", allianceIcon = Icon }; r.allianceInstanceGetTotalRank.response.rank.Add(new PBViewAllianceInstancePersonRank { nickname = "Zed", dps = 9 }); }))
                    sent = Request(PBBaseMessage.Action.AllianceInstanceGetTotalRank, () => Tap(LevelInfo + "PersonRank"));

                // The request names the level shown in the info view, 60101.
                Assert.Equal(Level, sent.allianceInstanceGetTotalRank.request.levelId);
                Assert.Equal("Owls", Text("AllianceAdventurePersonRank(Clone)/FirstPass/Name"));
                Assert.Equal("Zed", Text("AllianceAdventurePersonRank(Clone)/List/Grid/AllianceAdventureDamageItem(Clone)/Name"));
            }
            finally
            {
                LeaveField();
            }
        }

        [Fact]
        public void MemberRankAsksForTheIslandShown()
        {
            try
            {
                OnIsland(100);
                PBBaseMessage sent;
                // The member rank reply gives only Bob's id and his damage, so the row's name
                // comes from the alliance's members while the damage shows as 77.
                using (Answer(PBBaseMessage.Action.AllianceInstanceGetMemberRank, r => r.allianceInstanceGetMemberRank.response.memberRank.Add(new PBViewAllianceInstanceMemberRank { userId = MemberId, dps = 77 })))
                    sent = Request(PBBaseMessage.Action.AllianceInstanceGetMemberRank, () => Tap(Adventure + "IslandButtons/MemberRank"));

                Assert.Equal(Island, sent.allianceInstanceGetMemberRank.request.instanceId);
                const string row = "AllianceAdventureMemberRank(Clone)/List/Grid/AllianceAdventureDamageItem(Clone)/";
                Assert.Equal("Bob", Text(row + "Name"));
                Assert.Equal("77", Text(row + "Damage"));
            }
            finally
            {
                LeaveField();
            }
        }

        const string Reward = "AllianceAdventureReward(Clone)/Rewards/AllianceInstanceRewardItem(Clone)/";

        [Fact]
        public void RewardsOfTheIslandAreAppliedForAndTheirApplicantsShown()
        {
            try
            {
                OnIsland(100);
                // The player's applied drops are emptied before the reward list opens, and Apply
                // then sends Drop's id.
                City.allianceDrops.Clear();
                // The reply pairs reward ids with counts by index: Drop with a count of 2.
                using (Answer(PBBaseMessage.Action.AllianceInstanceGetDropApps, r => { r.allianceInstanceGetDropApps.response.rewardGid.Add(Drop); r.allianceInstanceGetDropApps.response.rewardCount.Add(2); }))
                    Request(PBBaseMessage.Action.AllianceInstanceGetDropApps, () => Tap(Adventure + "IslandButtons/Reward"));
                Assert.Equal("2", Text(Reward + "Reward/Count"));
                PBBaseMessage apply = Request(PBBaseMessage.Action.AllianceInstanceDropApply, () => Tap(Reward + "Apply"));
                PBBaseMessage detail;
                // Detail asks who applied for the drop; the reply's one id is Bob's, shown by name
                // in the applicants view.
                using (Answer(PBBaseMessage.Action.AllianceInstanceDropAppDetail, r => r.allianceInstanceDropAppDetail.response.uid.Add(MemberId)))
                    detail = Request(PBBaseMessage.Action.AllianceInstanceDropAppDetail, () => Tap(Reward + "Detail"));

                Assert.Equal(Drop, apply.allianceInstanceDropApply.request.rewardGid);
                Assert.Equal(Drop, detail.allianceInstanceDropAppDetail.request.gid);
                Assert.Equal("Bob", Text("AllianceAdventureRewardToPlayer(Clone)/Applicants/AllianceInstanceRewardApplyItem(Clone)/Name"));
            }
            finally
            {
                LeaveField();
            }
        }

        [Fact]
        public void LeaderDistributesTheDropsTheServerKeeps()
        {
            InAlliance();
            OpenMain();
            Tap(Main + "Management");
            // The reply holds two rewards, and the one with a count of 0 is not listed.
            using (Answer(PBBaseMessage.Action.AllianceInstanceGetDrops, r => r.allianceInstanceGetDrops.response.rewards.AddRange(new[] { new PBViewReward { type = Drop, count = 3 }, new PBViewReward { type = Icon, count = 0 } })))
                Request(PBBaseMessage.Action.AllianceInstanceGetDrops, () => Tap(Main + "Board/Reward"));
            // A drop the server keeps none of is not shown.
            Assert.Single(GameObject.Find("/AllianceAdventureReward(Clone)/Rewards").GetComponentsInChildren<AllianceInstanceRewardItem>());
            Assert.Equal("3", Text(Reward + "Reward/Count"));
            // Distribute asks for the drop's applicants; the reply's one id is Bob's.
            using (Answer(PBBaseMessage.Action.AllianceInstanceDropAppDetail, r => r.allianceInstanceDropAppDetail.response.uid.Add(MemberId)))
                Request(PBBaseMessage.Action.AllianceInstanceDropAppDetail, () => Tap(Reward + "Distribute"));
            Client.RunFrames(2);
            // The applicants come first, under their title row.
            Assert.Equal("Bob", Text("AllianceAdvAllocMemberList(Clone)/Members/Grid/item1/Name"));
            // Confirm on Bob's row asks again in the common dialog; Feature1 sends the
            // distribution with Bob's id and Drop, then closes the member list.
            Tap("AllianceAdvAllocMemberList(Clone)/Members/Grid/item1/Confirm");
            PBBaseMessage dist = Request(PBBaseMessage.Action.AllianceInstanceDropDist, () => Tap("CommonDialogUI(Clone)/Btn2/Feature1"));

            Assert.Equal(MemberId, dist.allianceInstanceDropDist.request.userId);
            Assert.Equal(Drop, dist.allianceInstanceDropDist.request.rewardGid);
            Assert.False(Frames.IsActive((int)GameFrameID.AllianceAdvAllocMemberListFrame));
        }

        [Fact]
        public void DistributionLogOpensWithTheListTheServerKeeps()
        {
            try
            {
                InAlliance();
                Town("ButtonFeature4");
                // AllocLog on the field's map buttons fetches the distribution list, whose one
                // entry names Bob as the receiver and Ann as the distributer.
                using (Answer(PBBaseMessage.Action.AllianceInstanceGetDropsDistList, r => r.allianceInstanceGetDropsDistList.response.dropList.Add(new PBViewAllianceInstanceDropDistr { gid = Drop, userName = "Bob", distributer = "Ann" })))
                    Request(PBBaseMessage.Action.AllianceInstanceGetDropsDistList, () => Tap(Adventure + "MapButtons/AllocLog"));
                Client.RunFrames(2);

                Assert.Equal("Bob", Data.DistrList.Single().userName);
                Assert.True(Frames.IsActive((int)GameFrameID.AllianceAdventureAllocLogFrame));
                // Exactly one log row is shown for the reply's one entry.
                Transform row = Assert.Single(GameObject.Find("/AllianceAdventureAllocLog(Clone)/Grid").GetComponentsInChildren<AllianceAdvAllocLogItem>()).transform;
                // The row shows text_1683 filled with the distributer's name, and the item's game
                // text for Drop.
                Assert.Equal(string.Format(MultilanguageMgr.GetMutiText("text_1683"), "Ann"), row.Find("Allocer").GetComponent<UILabel>().text);
                Assert.Equal(MultilanguageMgr.GetMutiText("item_50000003"), row.Find("Reward/Name").GetComponent<UILabel>().text);
            }
            finally
            {
                LeaveField();
            }
        }
    }
}
