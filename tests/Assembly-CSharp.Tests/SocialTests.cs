/*
 * Drives the client's friends, visits, mail and chat features end to end through simulated taps,
 * and checks both the requests the client sends and what its views and data systems then hold.
 * Each test starts from Fresh, opens views through MainButton, and scripts the server's replies
 * inside Answer or MailServer scopes. Request captures the message a tap sends, and the end of
 * each scope returns later requests to the server's default replies. The client keeps its friends,
 * mail and chat lines from one test to the next, so tests restore what they change in finally
 * blocks and give each mail test its own ids. The unqualified helpers (Fresh, Answer, Request,
 * Text, Get, Frame, NoExceptions) come in through the static import of AllianceTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.zenmera.ralrorexserver.proto.chat;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Chat;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.GUIWapper;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using UnityEngine;
using view;
using Xunit;
using static AssemblyCSharp.Tests.AllianceTests;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// Friends, visits, mail and chat, from the main view's buttons and the views' taps through
    /// the sender, the server's stand-in (its game and its chat) and the handler, to what the
    /// views show and the client holds.
    /// </summary>
    public class SocialTests : IDisposable
    {
        /// <summary>
        /// Ids of the users the tests put in replies. Friend is the id FriendPanel gives the first
        /// friend row's user, Stranger is used for nearby and found players, Inviter for the invite
        /// row, and Other for a friend added and then deleted within one test.
        /// </summary>
        const long Friend = 8001, Stranger = 8002, Inviter = 8003, Other = 8004;

        /// <summary>
        /// xUnit disposes each test's instance after the test runs. Clearing the reply hook here
        /// means a test that fails inside an Answer scope cannot script the next test's replies.
        /// Closing every frame keeps views from leaking into that test.
        /// </summary>
        public void Dispose()
        {
            Client.Server.Answering = null;
            Frames.CloseAllActiveFrm();
        }

        /// <summary>
        /// Looked up on each use rather than cached, so every read goes through whatever data
        /// system the game currently holds.
        /// </summary>
        static DataSysFriends Friends { get { return (DataSysFriends)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS); } }

        /// <summary>
        /// Only id and name are set, which is all the list, finder, panel and mail sender views
        /// read in these tests.
        /// </summary>
        static PBViewUserSimple User(long id, string name)
        {
            return new PBViewUserSimple { id = id, name = name };
        }

        /// <summary>
        /// Root paths of the views' objects. Unity names an instantiated prefab with a "(Clone)"
        /// suffix, and Find with a leading "/" matches only from the scene root.
        /// </summary>
        const string PanelView = "PlayerInteractionUI(Clone)/";
        const string FriendsView = "FriendsUI(Clone)/", FinderView = "FindFriendUI(Clone)/Anchor/Panel/";

        /// <summary>
        /// A button of the main view's bottom right, tapped; the expand button first shows it
        /// where the normal layout hides it.
        /// </summary>
        static void MainButton(string name)
        {
            // The city's state shows the main view on entering; Fresh closed it.
            if (!Frames.IsActive((int)GameFrameID.MainUIFrame)) Frames.Active((int)GameFrameID.MainUIFrame);
            // GameObject.Find does not return inactive objects, so a null here means the button is
            // hidden and the expand button must be tapped first.
            const string bottom = "MainUI(Clone)/Camera/Panel/BottomRight/";
            if (GameObject.Find("/" + bottom + name) == null) PlayerInput.Tap(bottom + "ButtonExpand");
            PlayerInput.Tap(bottom + name);
            // Two frames let the view opened by the tap activate before the caller looks for its
            // children.
            Client.RunFrames(2);
        }

        /// <summary>
        /// The friend list, as the main view's friends button opens it, with the friends, invites
        /// and gifts the server holds for the player (GameData.json's: the friend Ann, Ivy's
        /// invite, Ann's gift), where another test's reply left others: the nearby tab's reply gives
        /// them with the player's city, as any reply may.
        /// </summary>
        static void OpenFriends()
        {
            // The friends button opens the list, and the nearby tab then opens the finder on top
            // of it; its reply is used to carry the server's city.
            MainButton("ButtonFriends");
            Nearby(r =>
            {
                // Sending the whole city makes the client replace whatever friends, invites and
                // gifts earlier tests left with the server's own. inviteUsers shares the server
                // city's list, while friends and gifts are copied into the new city's lists.
                r.commonResponse.city = new PBViewUser { inviteUsers = Client.Server.City.inviteUsers };
                r.commonResponse.city.friends.AddRange(Client.Server.City.friends);
                r.commonResponse.city.gifts.AddRange(Client.Server.City.gifts);
            });
            // Closing the finder returns to the friend list that the callers read and tap.
            PlayerInput.Tap(FinderView + "Close");
        }

        /// <summary>
        /// Ann's row in the friend list tapped, the server answering the panel's request: a friend
        /// of level 1 in the alliance Lions.
        /// </summary>
        static PBBaseMessage FriendPanel()
        {
            OpenFriends();
            // The panel's reply sets level 1, and the panel later shows "LV 2", so the view
            // displays the level plus one. Power 1234 is read back from the frame's Power member.
            using (Answer(PBBaseMessage.Action.GetFriendPannel, r => { r.getFriendPannel.response.user = new PBViewUserSimple { id = Friend, name = "Ann", level = 1, allianceName = "Lions" }; r.getFriendPannel.response.power = 1234; }))
                return Request(PBBaseMessage.Action.GetFriendPannel, () => PlayerInput.Tap(FriendsView + "List/Grid/item0/Left"));
        }

        /// <summary>The panel's request for the user, answered with them.</summary>
        static IDisposable PanelOf(long id, string name)
        {
            // Answers only the panel request, and only until the caller disposes the returned
            // scope.
            return Answer(PBBaseMessage.Action.GetFriendPannel, r => r.getFriendPannel.response.user = User(id, name));
        }

        /// <summary>The friend list's nearby tab, answered with the users.</summary>
        static PBBaseMessage Nearby(Action<PBGetRandomUserMessage> answer)
        {
            // The caller's action edits the reply's getRandomUser message, so it can fill
            // response.users for the finder or commonResponse for data the client keeps.
            using (Answer(PBBaseMessage.Action.GetRandomUser, r => answer(r.getRandomUser)))
                return Request(PBBaseMessage.Action.GetRandomUser, () => PlayerInput.Tap(FriendsView + "Tabs/Around"));
        }

        // Friends

        [Fact]
        public void FriendsComeFromTheServerAndADeletedOneLeavesTheList()
        {
            Fresh();
            // Other is added to the client's friends by the nearby reply below; the finally block
            // removes him even if an assert fails before the delete.
            try
            {
                OpenFriends();
                // The title shows the friend count over the limit: one friend, the one the server
                // holds.
                Assert.Equal("1/50", Text(FriendsView + "FriendTitle/Num"));
                Assert.Equal("Ann", Text(FriendsView + "List/Grid/item0/Left/Name"));
                // The request tab's indicator is there because the server's city holds an invite.
                Assert.NotNull(GameObject.Find("/" + FriendsView + "Tabs/Request/Indicator"));
                // A create in the common response adds Bob to the client's friends without the
                // server's list changing.
                Nearby(r => r.commonResponse.create = new PBViewCreate { friends = { User(Other, "Bob") } });
                PlayerInput.Tap(FinderView + "Close");
                Assert.Equal("2/50", Text(FriendsView + "FriendTitle/Num"));
                // The grid puts two friends in each row, so the second friend lands in item0's
                // right cell and the first in its left.
                Assert.Equal("Bob", Text(FriendsView + "List/Grid/item0/Right/Name"));

                // Bob's panel must be open so that the delete button acts on him.
                using (PanelOf(Other, "Bob"))
                    Request(PBBaseMessage.Action.GetFriendPannel, () => PlayerInput.Tap(FriendsView + "List/Grid/item0/Right"));
                PBBaseMessage delete;
                // The reply's delete names Other; the client then drops him from its map, closes
                // the panel and the title falls back to 1/50.
                using (Answer(PBBaseMessage.Action.DeleteFriend, r => r.deleteFriend.commonResponse.delete = new PBViewDelete { friends = { Other } }))
                    delete = Request(PBBaseMessage.Action.DeleteFriend, () => PlayerInput.Tap(PanelView + "BtnDelete"));

                Assert.Equal(Other, delete.deleteFriend.request.friendId);
                Assert.False(Frames.IsActive((int)GameFrameID.PlayerInteractionFrame));
                Assert.False(Friends.Friends.ContainsKey(Other));
                Assert.Equal("1/50", Text(FriendsView + "FriendTitle/Num"));
                NoExceptions();
            }
            finally
            {
                // Remove on a missing key does nothing, so this is harmless when the delete
                // already removed him.
                Friends.Friends.Remove(Other);
            }
        }

        [Fact]
        public void FriendRowOpensThePanelAndTheVisitShowsTheirCityAndComesHome()
        {
            Fresh();
            // The finder leaves the panel last shown for the found player; the second Fresh then
            // starts the friend panel from that state.
            FindDora();
            Fresh();
            PBBaseMessage sent = FriendPanel();

            Assert.Equal(Friend, sent.getFriendPannel.request.userId);
            GUIFrame panel = Frame(GameFrameID.PlayerInteractionFrame);
            Assert.True(panel.IsActive);
            Assert.Equal("Ann", Text(PanelView + "Name"));
            // Level 1 in the reply, shown as "LV 2".
            Assert.Equal("LV 2", Text(PanelView + "Lv"));
            Assert.Equal("Lions", Text(PanelView + "Alliance"));
            Assert.Equal(1234, Get(panel, "Power"));

            PBBaseMessage visit;
            // The visit reply carries the user, a city level and one building, enough for the
            // client to switch to the other player's city.
            using (Answer(PBBaseMessage.Action.VisitUser, r =>
            {
                r.visitUser.response.user = new PBViewUserSimple { id = Friend, name = "Ann", level = 1, xp = 50, vipLevel = 2 };
                r.visitUser.response.cityLevel = 1;
                r.visitUser.response.building.Add(new PBViewBuilding { key = 1, type = 10000001, level = 1 });
            }))
                visit = Request(PBBaseMessage.Action.VisitUser, () => PlayerInput.Tap(PanelView + "BtnVisit"));
            // The state change and the visit view take several frames, so the test waits rather
            // than running a fixed count.
            Client.RunUntil(() => Frames.IsActive((int)GameFrameID.VisitUserMainGUIFrame));

            Assert.Equal(Friend, visit.visitUser.request.userId);
            Assert.Equal(0, Friends.VisitType);
            Assert.False(panel.IsActive);
            Assert.IsType<ViewOtherState>(App.Game.GameStateMgr.ActiveState);
            Assert.Equal("Ann", Text("VisitUserMainUI(Clone)/Name"));
            // Level 1 shows as "2" and vipLevel 2 as "3", the same plus-one display as the panel.
            Assert.Equal("2", Text("VisitUserMainUI(Clone)/UserLevel"));
            Assert.Equal("3", Text("VisitUserMainUI(Clone)/Vip"));

            PlayerInput.Tap("VisitUserMainUI(Clone)/ToHome");
            // Both conditions are waited on because the building state and the main view may
            // become active on different frames.
            Client.RunUntil(() => App.Game.GameStateMgr.ActiveState is BuildingState && Frames.IsActive((int)GameFrameID.MainUIFrame));
            Assert.False(Frames.IsActive((int)GameFrameID.VisitUserMainGUIFrame));
            NoExceptions();
        }

        [Fact]
        public void NearbyPlayersOpenTheFinderAndAddingOneSendsTheRequest()
        {
            Fresh();
            MainButton("ButtonFriends");
            // The nearby reply's users go into Friends.Players keyed by id, and the finder shows
            // one Item(Clone) for Sam.
            Nearby(r => r.response.users.Add(User(Stranger, "Sam")));
            Assert.Equal("Sam", Friends.Players[Stranger].User.name);
            Assert.True(Frames.IsActive((int)GameFrameID.FindFriendFrame));
            Assert.Equal("Sam", Text(FinderView + "Players/Grid/Item(Clone)/Name"));

            using (PanelOf(Stranger, "Sam"))
                Request(PBBaseMessage.Action.GetFriendPannel, () => PlayerInput.Tap(FinderView + "Players/Grid/Item(Clone)"));
            Assert.Equal("Sam", Text(PanelView + "Name"));
            // No reply is scripted, so the invite gets the server's default reply. The client
            // still drops Sam from Players, so he no longer shows among nearby players.
            PBBaseMessage add = Request(PBBaseMessage.Action.InviteFriend, () => PlayerInput.Tap(PanelView + "BtnFriend"));

            Assert.Equal(Stranger, add.inviteFriend.request.friendId);
            Assert.False(Friends.Players.ContainsKey(Stranger));
            PlayerInput.Tap(FinderView + "Close");
            Assert.False(Frames.IsActive((int)GameFrameID.FindFriendFrame));
            NoExceptions();
        }

        /// <summary>
        /// Dora looked for by name in the finder, the server finding her and answering the panel's
        /// request that follows.
        /// </summary>
        static PBBaseMessage FindDora()
        {
            // An empty nearby reply opens the finder without any players in it.
            MainButton("ButtonFriends");
            Nearby(r => { });
            PlayerInput.Type(FinderView + "InputName", "Dora");
            // One hook answers both requests by checking which reply member is present: the find's
            // reply names Dora, and the panel request the client then sends on its own gets her
            // too.
            using (Answer((request, reply) =>
            {
                if (reply.findUser != null) reply.findUser.response.user = User(Stranger, "Dora");
                if (reply.getFriendPannel != null) reply.getFriendPannel.response.user = User(Stranger, "Dora");
            }))
            {
                // Taking the mark before the find keeps WaitFor from matching a panel request sent
                // earlier in the test.
                int mark = Client.ReceivedCount;
                PBBaseMessage find = Request(PBBaseMessage.Action.FindUser, () => PlayerInput.Tap(FinderView + "Find"));
                // The find's reply makes the client request the panel by itself, so the test waits
                // for that request instead of tapping.
                Client.WaitFor(PBBaseMessage.Action.GetFriendPannel, mark);
                return find;
            }
        }

        [Fact]
        public void FindByNameShowsThePlayerFound()
        {
            Fresh();
            PBBaseMessage find = FindDora();

            Assert.Equal("Dora", find.findUser.request.name);
            Assert.True(Frame(GameFrameID.PlayerInteractionFrame).IsActive);
            // The panel's UserId comes from the found user, not from the friend list.
            Assert.Equal(Stranger, Get(Frame(GameFrameID.PlayerInteractionFrame), "UserId"));
            Assert.Equal("Dora", Text(PanelView + "Name"));
            NoExceptions();
        }

        [Fact]
        public void InvitesListedAreAcceptedOrRejected()
        {
            Fresh();
            OpenFriends();
            // The request tab lists the invite the server's city holds.
            PlayerInput.Tap(FriendsView + "Tabs/Request");
            const string row = "RequestListUI(Clone)/List/Grid(Clone)/Item(Clone)";
            Assert.Equal("Ivy", Text(row + "/Name"));

            using (PanelOf(Inviter, "Ivy"))
                Request(PBBaseMessage.Action.GetFriendPannel, () => PlayerInput.Tap(row));
            Assert.Equal("Ivy", Text(PanelView + "Name"));
            // The same panel button sends AgreeInvite for an inviter, where for a stranger it
            // sends InviteFriend.
            PBBaseMessage agree = Request(PBBaseMessage.Action.AgreeInvite, () => PlayerInput.Tap(PanelView + "BtnFriend"));
            Assert.Equal(Inviter, agree.agreeInvite.request.inviter);

            // A row's delete sends an array holding that one inviter.
            PBBaseMessage reject = Request(PBBaseMessage.Action.RejectInvite, () => PlayerInput.Tap(row + "/BtnDel"));
            Assert.Equal(new[] { Inviter }, reject.rejectInvite.request.inviter);
            // DelAll sends every listed inviter's id; with one invite that is the same single id.
            PBBaseMessage all = Request(PBBaseMessage.Action.RejectInvite, () => PlayerInput.Tap("RequestListUI(Clone)/DelAll"));
            Assert.Equal(new[] { Inviter }, all.rejectInvite.request.inviter);
            NoExceptions();
        }

        [Fact]
        public void PowerIsSentUntilTheServerSaysItWasAndGiftsAreCollected()
        {
            Fresh();
            // The try makes the finally block run even when an assert fails, so the friend's sent
            // flag is always reset for later tests.
            try
            {
                OpenFriends();
                // SendAll sends every friend not yet sent to. The default reply changes nothing,
                // so the friend still counts as unsent afterwards.
                PBBaseMessage all = Request(PBBaseMessage.Action.FriendOptGift, () => PlayerInput.Tap(FriendsView + "SendAll"));
                PBBaseMessage one;
                // The reply's friendRelation marks the friend alreadySend, and that swaps the
                // row's BtnSend for BtnHasSent.
                using (Answer(PBBaseMessage.Action.FriendOptGift, r => r.friendOptGift.commonResponse.create = new PBViewCreate { friendRelation = { new PBViewFriendRelation { friendId = Friend, alreadySend = true } } }))
                    one = Request(PBBaseMessage.Action.FriendOptGift, () => PlayerInput.Tap(FriendsView + "List/Grid/item0/Left/BtnSend"));
                Assert.NotNull(GameObject.Find("/" + FriendsView + "List/Grid/item0/Left/BtnHasSent"));
                Assert.Null(GameObject.Find("/" + FriendsView + "List/Grid/item0/Left/BtnSend"));
                // With no unsent friend left, SendAll must send nothing, so five frames are run
                // and no FriendOptGift request may appear since the mark.
                int mark = Client.ReceivedCount;
                PlayerInput.Tap(FriendsView + "SendAll");
                Client.RunFrames(5);
                Assert.Empty(Client.Requests(PBBaseMessage.Action.FriendOptGift, mark));

                PlayerInput.Tap(FriendsView + "Tabs/Gift");
                // The gift tab counts and lists the gift the server's city holds.
                Assert.Equal("1", Text(FriendsView + "GiftLabel/Num"));
                Assert.Equal("Ann", Text(FriendsView + "Gifts/Grid/GiftItem(Clone)/Name"));
                PBBaseMessage take = Request(PBBaseMessage.Action.FriendOptGift, () => PlayerInput.Tap(FriendsView + "Gifts/Grid/GiftItem(Clone)/BtnGet"));
                PBBaseMessage takeAll = Request(PBBaseMessage.Action.FriendOptGift, () => PlayerInput.Tap(FriendsView + "GetAll"));

                Assert.Equal(new[] { Friend }, all.friendOptGift.request.sendFriendId);
                // Operation values as sent: 1 for a send, 2 for taking one gift, 3 for taking all,
                // each with the friend or gift ids concerned.
                Assert.Equal(1, one.friendOptGift.request.operation);
                Assert.Equal(new[] { Friend }, one.friendOptGift.request.sendFriendId);
                Assert.Equal(2, take.friendOptGift.request.operation);
                Assert.Equal(new[] { 77L }, take.friendOptGift.request.giftId);
                Assert.Equal(3, takeAll.friendOptGift.request.operation);
                Assert.Equal(new[] { 77L }, takeAll.friendOptGift.request.giftId);
                PlayerInput.Tap(FriendsView + "Close");
                Assert.False(Frames.IsActive((int)GameFrameID.FriendsFrame));
                NoExceptions();
            }
            finally
            {
                // The client keeps the friend's HasSendGift across tests; left true, the next
                // SendAll would send nothing.
                if (Friends.Friends.ContainsKey(Friend)) Friends.Friends[Friend].HasSendGift = false;
            }
        }

        // Mail

        // Each test has mails of its own: the client keeps what it downloaded across the tests.
        const long SystemMail = 501, PlayerMail = 502, NewMail = 503, ClaimedMail = 504, DeletedMail = 505, FavouriteMail = 506, AnsweredMail = 507;

        /// <summary>A mail as the server sends it: category 1 system mail, 2 player mail.</summary>
        static PBViewMailTransferContent Mail(long id, int category, long status)
        {
            // The category maps onto transferType by subtracting one: 1 gives 0 for system mail, 2
            // gives 1 for player mail. Bit 1 of the status adds one reward of count 2; Mail(501,
            // 1, 1) therefore has an attachment, while Mail(502, 2, 0) has none.
            var mail = new PBViewMailTransferContent { id = id, transferType = category - 1, status = status, title = "Mail " + id, content = "Hello", sender = User(Friend, "Ann") };
            if ((status & 1) != 0) mail.property.Add(new PBViewReward { type = 40000001, count = 2 });
            return mail;
        }

        /// <summary>Answers the request with the ids of the mail the server holds, and the download with those mails.</summary>
        static IDisposable MailServer(PBBaseMessage.Action action, params PBViewMailTransferContent[] mails)
        {
            // One hook serves both halves of the exchange: the reply to the given action names the
            // mails, and the download that follows returns them.
            return Answer((request, reply) =>
            {
                // Downloads are checked first, so that when the given action is MailOperation
                // itself, a download still gets the mails rather than more ids.
                if (request.action == PBBaseMessage.Action.MailOperation && request.mailOperation.request.type == PBMailOperationMessage.Operation.DOWNLOAD)
                {
                    // Only the mails whose ids the client asked for are returned, in the order
                    // they were passed.
                    reply.mailOperation.response.mail.AddRange(mails.Where(m => request.mailOperation.request.ids.Contains(m.id)));
                }
                else if (request.action == action)
                {
                    // The reply's member name comes from the action's name with its first letter
                    // lowered, GetRandomUser giving getRandomUser and MailOperation giving
                    // mailOperation; its commonResponse is then read by name.
                    PBCommonResponse common = (PBCommonResponse)Get(Get(reply, char.ToLower(action.ToString()[0]) + action.ToString().Substring(1)), "commonResponse");
                    common.hasMailId = true;
                    // The ids go as flat pairs of id and status: 501 with status 1 and 502 with
                    // status 0 give 501, 1, 502, 0.
                    foreach (var m in mails) common.mailIds.AddRange(new[] { m.id, m.status });
                }
            });
        }

        /// <summary>The server holds the mails: a reply names them and the client downloads them.</summary>
        static void MailHeld(params PBViewMailTransferContent[] mails)
        {
            MainButton("ButtonFriends");
            // The mark is taken before the tap, so the wait below can only match this reply's
            // download.
            int mark = Client.ReceivedCount;
            using (MailServer(PBBaseMessage.Action.GetRandomUser, mails))
            {
                Request(PBBaseMessage.Action.GetRandomUser, () => PlayerInput.Tap(FriendsView + "Tabs/Around"));
                // The scope stays open until the download request arrives, so the download is
                // answered with the mails.
                Client.WaitFor(PBBaseMessage.Action.MailOperation, mark);
            }
            // Closing the friends view leaves the main view for MainButton to reopen; two frames
            // let the close finish.
            Frames.CloseAllActiveFrm();
            Client.RunFrames(2);
        }

        /// <summary>
        /// The mailbox opened from the main view, the tab's first row tapped: the mail shows, and a
        /// second later it is marked read.
        /// </summary>
        static PBBaseMessage OpenMail(string tab)
        {
            MainButton("ButtonMail");
            PlayerInput.Tap("Mail2UI(Clone)/Tabs/" + tab);
            // Two frames let the tab fill its grid before item0 is tapped.
            Client.RunFrames(2);
            return Request(PBBaseMessage.Action.MailOperation, () => PlayerInput.Tap("Mail2UI(Clone)/" + tab + "/Grid/item0"));
        }

        [Fact]
        public void MailBoxDownloadsTheMailNamedInAReplyAndShowsItNew()
        {
            Fresh();
            int mark = Client.ReceivedCount;
            MailHeld(Mail(SystemMail, 1, 1), Mail(PlayerMail, 2, 0));

            // A single download request names both mails, in the order the reply listed them.
            Assert.Equal(new[] { SystemMail, PlayerMail }, Client.Requests(PBBaseMessage.Action.MailOperation, mark).Single().mailOperation.request.ids);
            // The mails are split by transferType: the system mail goes to the system list and the
            // player mail to the player list, with its sender's name.
            Assert.Equal(SystemMail, MailController.Instance.SystemMailItems.Single().ID);
            Assert.Equal("Ann", MailController.Instance.PlayerMailItems.Single().Sender);
            // New mail sets the indicator, and opening the mailbox clears it.
            Assert.True(MailController.Instance.ShouldShowIndicator());
            MainButton("ButtonMail");
            Assert.False(MailController.Instance.ShouldShowIndicator());
            Assert.Equal("1", Text("Mail2UI(Clone)/Tabs/System/Count"));
            Assert.Equal("Mail " + SystemMail, Text("Mail2UI(Clone)/System/Grid/item0/Title"));
            NoExceptions();
        }

        [Fact]
        public void ClaimingASystemMailsAttachmentShowsTheRewards()
        {
            Fresh();
            MailHeld(Mail(ClaimedMail, 1, 1));
            // Tapping the row sends a MailOperation for that mail's id.
            Assert.Equal(new[] { ClaimedMail }, OpenMail("System").mailOperation.request.ids);
            SysMailContentFrame frame = (SysMailContentFrame)Frame(GameFrameID.SysMailContentFrame);
            Assert.Equal("Mail " + ClaimedMail, Text("MailContentUI(Clone)/Title"));
            // The attachment row shows the count of the reward that status bit 1 added.
            Assert.Equal("2", Text("MailContentUI(Clone)/Attachments/Grid/Item(Clone)/Count"));
            PBBaseMessage claim = Request(PBBaseMessage.Action.MailOperation, () => PlayerInput.Tap("MailContentUI(Clone)/GetAttachment"));

            Assert.Equal(PBMailOperationMessage.Operation.GET_PROPERTY, claim.mailOperation.request.type);
            Assert.Equal(new[] { ClaimedMail }, claim.mailOperation.request.ids);
            // Claiming closes the mail and opens the reward view with the claimed reward.
            Assert.False(frame.IsActive);
            ReceiveRewardFrame rewards = (ReceiveRewardFrame)Frame(GameFrameID.ReceiveRewardFrame);
            Assert.True(rewards.IsActive);
            Assert.Equal(2, rewards.Rewards.Single().count);
            NoExceptions();
        }

        [Fact]
        public void DeletingAMailFinishesWhenItsReplyAlsoBringsNewMail()
        {
            Fresh();
            MailHeld(Mail(DeletedMail, 2, 0));
            OpenMail("Player");
            PlayerMailContentFrame frame = (PlayerMailContentFrame)Frame(GameFrameID.PlayerMailContentFrame);
            Assert.Equal("Ann", Text("MailContentAttachUI(Clone)/Sender"));
            // Removing asks for confirmation first, so no request is sent until Sure is tapped.
            PlayerInput.Tap("MailContentAttachUI(Clone)/Remove");
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));

            int mark = Client.ReceivedCount;
            // The delete's reply names a new mail, so the client sends a second MailOperation to
            // download it.
            using (MailServer(PBBaseMessage.Action.MailOperation, Mail(NewMail, 2, 0)))
            {
                PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure");
                // Waiting for both requests and an idle HTTP manager ensures the download has also
                // been answered.
                Client.RunUntil(() => Client.Requests(PBBaseMessage.Action.MailOperation, mark).Count == 2 && App.HttpManager.State == LittleEmpire2.Base.Network.Http.HttpManagerBase.SendingState.Idle);
                Client.RunFrames(2);
            }

            List<PBBaseMessage> sent = Client.Requests(PBBaseMessage.Action.MailOperation, mark);
            Assert.Equal(PBMailOperationMessage.Operation.DELETE, sent[0].mailOperation.request.type);
            Assert.Equal(new[] { DeletedMail }, sent[0].mailOperation.request.ids);
            // The second request is the download of the mail the delete's reply named.
            Assert.Equal(new[] { NewMail }, sent[1].mailOperation.request.ids);
            // The delete's own callback closed the mail.
            Assert.False(frame.IsActive);
            Assert.Contains(MailController.Instance.PlayerMailItems, m => m.ID == NewMail);
            NoExceptions();
        }

        [Fact]
        public void FavouriteKeepsTheMailShown()
        {
            Fresh();
            MailHeld(Mail(FavouriteMail, 2, 0));
            OpenMail("Player");
            // A favourite sends FAVORITE for the mail, and unlike delete or claim the mail stays
            // open.
            PBBaseMessage favourite = Request(PBBaseMessage.Action.MailOperation, () => PlayerInput.Tap("MailContentAttachUI(Clone)/Favorite"));

            Assert.Equal(PBMailOperationMessage.Operation.FAVORITE, favourite.mailOperation.request.type);
            Assert.Equal(new[] { FavouriteMail }, favourite.mailOperation.request.ids);
            Assert.True(Frame(GameFrameID.PlayerMailContentFrame).IsActive);
            NoExceptions();
        }

        [Fact]
        public void MailComposedFromThePanelGoesToThePlayerShownAsReceiver()
        {
            Fresh();
            FriendPanel();
            // The panel's mail button opens the compose view addressed to the panel's user.
            PlayerInput.Tap(PanelView + "BtnMail");
            Client.RunFrames(1);
            Assert.Equal("Ann", Text("MailCompose2UI(Clone)/To"));
            PlayerInput.Type("MailCompose2UI(Clone)/Title", "Hi");
            PlayerInput.Type("MailCompose2UI(Clone)/Content", "Trade?");

            PBBaseMessage sent = Request(PBBaseMessage.Action.SendMail, () => PlayerInput.Tap("MailCompose2UI(Clone)/Send"));

            // The receiver is the panel's user id, and the title and content are sent as typed.
            Assert.Equal(Friend, sent.sendMail.request.receiverId);
            Assert.Equal("Hi", sent.sendMail.request.title);
            Assert.Equal("Trade?", sent.sendMail.request.content);
            Assert.False(Frame(GameFrameID.MailComposeFrame).IsActive);
            NoExceptions();
        }

        [Fact]
        public void ReplyToAPlayerMailIsComposedToItsSender()
        {
            Fresh();
            MailHeld(Mail(AnsweredMail, 2, 0));
            OpenMail("Player");
            PlayerMailContentFrame frame = (PlayerMailContentFrame)Frame(GameFrameID.PlayerMailContentFrame);
            // Reply closes the mail and opens the compose view addressed to the mail's sender.
            PlayerInput.Tap("MailContentAttachUI(Clone)/Reply");
            Client.RunFrames(1);

            MailComposeFrame compose = (MailComposeFrame)Frame(GameFrameID.MailComposeFrame);
            Assert.True(compose.IsActive);
            Assert.False(frame.IsActive);
            Assert.Equal("Ann", Text("MailCompose2UI(Clone)/To"));
            // The sender id comes from Mail's sender, which is always the Friend user.
            Assert.Equal(Friend, compose.OriginMailItem.SenderID);
            Assert.False(compose.IsAllianceMail);
            NoExceptions();
        }

        // Chat: the game login named the chat server (stubs/GameServer's chat), and the client
        // logged in there with the game's token.

        /// <summary>The chat's requests of the action that the server received since mark.</summary>
        static List<PBChatBaseMessage> ChatRequests(PBChatBaseMessage.Action action, int mark)
        {
            // Received is locked because the server adds to it while the client runs. The mark
            // counts game and chat messages together, so skipping it before filtering keeps only
            // chat requests sent after the mark.
            lock (Client.Server.Received) return Client.Server.Received.Skip(mark).OfType<PBChatBaseMessage>().Where(m => m.action == action).ToList();
        }

        [Fact]
        public void TextGoesToTheChannelShownAndComesBackInTheListFromTheChatServer()
        {
            Fresh();
            DataSysTalk talk = (DataSysTalk)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK);
            // The try lets the finally block reset the chat data system, whose lines and send wait
            // the client would otherwise keep for later tests.
            try
            {
                MainButton("ButtonChat");
                TalkFrameWrapper view = Frame(GameFrameID.TalkFrame).Root.GetComponent<TalkFrameWrapper>();
                int mark = Client.ReceivedCount;
                PlayerInput.Type("TalkUI(Clone)/Input", "Hello all");
                PlayerInput.Tap("TalkUI(Clone)/BtnSend");
                // The row appears only once the chat server has sent the line back, so the test
                // waits on it rather than on frames.
                Client.RunUntil(() => view.GetComponentsInChildren<TalkVoiceItem>().Any(r => r.Text.text == "Hello all"));

                PBChatViewMessage.PBMessage sent = ChatRequests(PBChatBaseMessage.Action.SEND, mark).Single().send.request.message;
                Assert.Equal("Hello all", sent.message);
                Assert.Equal(PBChatViewMessage.RoomType.WORLD, sent.roomType);
                // Scanning from zero covers the login made before this test; Last picks the latest
                // if the client logged in more than once.
                Assert.Equal(DataSysUser.Token, ChatRequests(PBChatBaseMessage.Action.LOGIN, 0).Last().login.request.token);
                // The line as the chat gave it back, with its id and its sender, the player.
                TalkItemInfo kept = talk.TalkInfos.Single(i => i.Msg.message == "Hello all");
                // The id is the one the chat server gave the line when it came back.
                Assert.NotEqual(0, kept.MsgId);
                Assert.Equal(Client.Server.City.userInfo.name, kept.Msg.senderData.data.Single(p => p.key == MessageConst.KEY_USER_DATA_USER_NAME).valueString);
                // The input is cleared once the line is sent.
                Assert.Equal(string.Empty, view.Inp.value);
                // The wait before the next line, as the chat login gave it.
                Assert.True(talk.IsForbidden);
                Assert.Equal(Client.Server.ChatConf.sendDuration, ChatManager.Instance.SendDuration);
                // The countdown starts at the login's send duration and counts down, so after a
                // few frames it lies between 1 and that duration.
                Assert.InRange(int.Parse(Text("TalkUI(Clone)/CountdownLabel")), 1, Client.Server.ChatConf.sendDuration);
                NoExceptions();
            }
            finally
            {
                talk.Reset();
            }
        }

        [Fact]
        public void VoiceMessageIsDownloadedKeptAndPlayed()
        {
            Fresh();
            // A second of speech: 50 frames of 160 samples, each encoded after its length.
            short[] speech = Enumerable.Range(0, 8000).Select(i => (short)(i % 100 * 300)).ToArray();
            var encoder = new NSpeex.SpeexEncoder(NSpeex.BandMode.Narrow);
            MemoryStream voice = new MemoryStream();
            // A narrowband frame holds 160 samples, so 8000 samples make 50 frames, each written
            // as a 4-byte length followed by that many encoded bytes.
            for (int i = 0; i < speech.Length; i += encoder.FrameSize)
            {
                // The output buffer is twice the frame size, enough room for one encoded frame.
                byte[] frame = new byte[encoder.FrameSize * 2];
                int length = encoder.Encode(speech, i, encoder.FrameSize, frame, 0, frame.Length);
                voice.Write(BitConverter.GetBytes(length), 0, 4);
                voice.Write(frame, 0, length);
            }
            // Ann's voice line, as her client said it in the world room.
            var said = new PBChatViewMessage.PBMessage { id = 902, roomType = PBChatViewMessage.RoomType.WORLD, type = PBChatViewMessage.MessageType.VOICE, senderData = new PBChatViewMessage.PBMessageContent() };
            said.senderData.data.Add(new PBChatViewMessage.MessagePair { key = MessageConst.KEY_USER_DATA_USER_ID, valueLong = Friend });
            said.senderData.data.Add(new PBChatViewMessage.MessagePair { key = MessageConst.KEY_TALK_VOICE, valueInt = 1 });
            GameServer.ChatLine line = new GameServer.ChatLine { Message = said, Voice = voice.ToArray() };
            // The cached file is deleted so that playback has to download the voice rather than
            // read an earlier copy.
            string cache = LittleEmpire2.GameLogic.Storage.StorageConfig.Instance.GetCachePathOfAudioID(902);
            File.Delete(cache);
            // ChatLines shares the lock on Received that the server takes when it serves lines.
            lock (Client.Server.Received) Client.Server.ChatLines.Add(line);
            try
            {
                MainButton("ButtonChat");
                TalkFrameWrapper view = Frame(GameFrameID.TalkFrame).Root.GetComponent<TalkFrameWrapper>();
                TalkVoiceItem row = null;
                // The row is found by its duration text: 8000 samples at 8 kHz make "1s".
                Client.RunUntil(() => (row = view.GetComponentsInChildren<TalkVoiceItem>().FirstOrDefault(r => r.Dur.text == "1s")) != null);

                int mark = Client.ReceivedCount;
                // Tapping the row's voice button makes the client download the message, write it
                // to the cache and play it.
                PlayerInput.Tap("TalkUI(Clone)/List/Grid/" + row.name + "/Voice");
                AudioSource speaker = view.GetComponent<AudioSource>();
                Client.RunUntil(() => speaker.isPlaying);

                Assert.Equal(902, ChatRequests(PBChatBaseMessage.Action.MESSAGE_DOWNLOAD, mark).Single().messageDownload.request.id);
                // The cache holds the downloaded bytes exactly as the line carried them.
                Assert.Equal(voice.ToArray(), File.ReadAllBytes(cache));
                // Decoding gives back all 8000 samples.
                Assert.Equal(8000, speaker.clip.samples);
                NoExceptions();
            }
            finally
            {
                // The line is removed so later chat tests do not see it.
                lock (Client.Server.Received) Client.Server.ChatLines.Remove(line);
            }
        }

        [Fact]
        public void SpeakerTestRecordsAndShowsTheSizes()
        {
            Fresh();
            MainButton("ButtonChat");
            // Speaking instead of typing shows the speak button.
            PlayerInput.Tap("TalkUI(Clone)/TextFlag");
            // The try makes sure the view is switched back to typing whatever happens.
            try
            {
                PlayerInput.Tap("TalkUI(Clone)/BtnSpeak");
                Assert.True(Frame(GameFrameID.SpeakerTestFrame).IsActive);
                string saved = Path.Combine(Application.persistentDataPath, "voice.wav");
                // The saved file is deleted so that File.Exists below proves this recording wrote
                // it.
                File.Delete(saved);

                PlayerInput.Tap("SpeakerTest(Clone)/Record");
                // The Pressed child shows while recording is running.
                Assert.True(GameObject.Find("/SpeakerTest(Clone)/Record/Pressed") != null);
                PlayerInput.Tap("SpeakerTest(Clone)/Stop");

                // Ten seconds at 8 kHz, as 4-byte samples.
                Assert.StartsWith("Raw Size: 312KB", Text("SpeakerTest(Clone)/Info"));
                Assert.True(File.Exists(saved));
                PlayerInput.Tap("SpeakerTest(Clone)/Close");
                NoExceptions();
            }
            finally
            {
                // Typing again, as the next opening of the chat finds it.
                PlayerInput.Tap("TalkUI(Clone)/SpeakFlag");
            }
        }
    }
}
