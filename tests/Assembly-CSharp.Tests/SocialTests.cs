using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.zenmera.ralrorex;
using com.zenmera.ralrorexserver.proto.chat;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Chat;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.GUIWapper;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using ProtoBuf;
using rpc;
using UnityEngine;
using view;
using Xunit;
using static AssemblyCSharp.Tests.AllianceTests;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// Friends, mail and chat, from the message a button sends (or the call its view makes)
    /// through the sender, the server's stand-in (or the chat server the test plays) and the
    /// handler, to what the client holds.
    /// </summary>
    public class SocialTests : IDisposable
    {
        const long Friend = 8001, Stranger = 8002, Inviter = 8003;

        public void Dispose()
        {
            Client.Server.Answering = null;
            Frames.CloseAllActiveFrm();
        }

        static DataSysFriends Friends { get { return (DataSysFriends)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS); } }

        static PBViewUserSimple User(long id, string name)
        {
            return new PBViewUserSimple { id = id, name = name };
        }

        const string PanelView = "PlayerInteractionUI(Clone)/";
        const string FriendsView = "FriendsUI(Clone)/", FinderView = "FindFriendUI(Clone)/Anchor/Panel/";

        /// <summary>The friend list, as the main view's friends button opens it.</summary>
        static void OpenFriends()
        {
            Client.Send(new GUIMsg("ButtonFriendsMsg"));
            Client.RunFrames(2);
        }

        /// <summary>Ann, a friend, in the friend list the main view's button opens.</summary>
        static void Ann(bool hasSentGift = false)
        {
            Friends.Friends.Clear();
            Friends.Friends.Add(Friend, new FriendInfo { User = User(Friend, "Ann"), HasSendGift = hasSentGift });
            OpenFriends();
        }

        /// <summary>
        /// Ann, a friend of level 5 in the alliance Lions: her row in the friend list tapped, the
        /// server answers the panel's request.
        /// </summary>
        static PBBaseMessage FriendPanel()
        {
            Ann();
            using (Answer(PBBaseMessage.Action.GetFriendPannel, r => { r.getFriendPannel.response.user = new PBViewUserSimple { id = Friend, name = "Ann", level = 4, allianceName = "Lions" }; r.getFriendPannel.response.power = 1234; }))
                return Request(PBBaseMessage.Action.GetFriendPannel, () => PlayerInput.Tap(FriendsView + "List/Grid/item0/Left"));
        }

        /// <summary>The panel's request for the user, answered with them.</summary>
        static IDisposable PanelOf(long id, string name)
        {
            return Answer(PBBaseMessage.Action.GetFriendPannel, r => r.getFriendPannel.response.user = User(id, name));
        }

        /// <summary>The friend list's nearby tab, answered with the users.</summary>
        static PBBaseMessage Nearby(Action<PBGetRandomUserMessage> answer)
        {
            using (Answer(PBBaseMessage.Action.GetRandomUser, r => answer(r.getRandomUser)))
                return Request(PBBaseMessage.Action.GetRandomUser, () => PlayerInput.Tap(FriendsView + "Tabs/Around"));
        }

        // Friends

        [Fact]
        public void FriendListShowsTheFriendsTheServerGives()
        {
            Fresh();
            Friends.Friends.Clear();
            OpenFriends();
            Assert.Equal("0/50", Text(FriendsView + "FriendTitle/Num"));
            Nearby(r => r.commonResponse.create = new PBViewCreate { friends = { User(Friend, "Ann") } });
            Client.RunFrames(2);

            Assert.Equal("Ann", Friends.Friends[Friend].User.name);
            Assert.Equal("Ann", Text(FriendsView + "List/Grid/item0/Left/Name"));
            Assert.Equal("1/50", Text(FriendsView + "FriendTitle/Num"));
            NoExceptions();
        }

        [Fact]
        public void FriendRowOpensThePanelAndVisitingAsksForTheirCity()
        {
            Fresh();
            PBBaseMessage sent = FriendPanel();

            Assert.Equal(Friend, sent.getFriendPannel.request.userId);
            GUIFrame panel = Frame(GameFrameID.PlayerInteractionFrame);
            Assert.True(panel.IsActive);
            Assert.Equal("Ann", Text(PanelView + "Name"));
            Assert.Equal("LV 5", Text(PanelView + "Lv"));
            Assert.Equal("Lions", Text(PanelView + "Alliance"));
            Assert.Equal(1234, Get(panel, "Power"));

            PBBaseMessage visit;
            // The visited city is a scene of its own, which is not in the project.
            using (Answer(PBBaseMessage.Action.VisitUser, r => r.visitUser.commonResponse.success = false))
                visit = Request(PBBaseMessage.Action.VisitUser, () => PlayerInput.Tap(PanelView + "BtnVisit"));
            Assert.Equal(Friend, visit.visitUser.request.userId);
            Assert.Equal(0, Friends.VisitType);
            Assert.False(panel.IsActive);
        }

        [Fact]
        public void FriendIsDeletedFromThePanel()
        {
            Fresh();
            FriendPanel();
            PBBaseMessage delete = Request(PBBaseMessage.Action.DeleteFriend, () => PlayerInput.Tap(PanelView + "BtnDelete"));

            Assert.Equal(Friend, delete.deleteFriend.request.friendId);
            Assert.False(Frames.IsActive((int)GameFrameID.PlayerInteractionFrame));
            NoExceptions();
        }

        [Fact]
        public void NearbyPlayersOpenTheFinderAndAddingOneSendsTheRequest()
        {
            Fresh();
            OpenFriends();
            Nearby(r => r.response.users.Add(User(Stranger, "Sam")));
            Assert.Equal("Sam", Friends.Players[Stranger].User.name);
            Assert.True(Frames.IsActive((int)GameFrameID.FindFriendFrame));
            Assert.Equal("Sam", Text(FinderView + "Players/Grid/Item(Clone)/Name"));

            using (PanelOf(Stranger, "Sam"))
                Request(PBBaseMessage.Action.GetFriendPannel, () => PlayerInput.Tap(FinderView + "Players/Grid/Item(Clone)"));
            PBBaseMessage add = Request(PBBaseMessage.Action.InviteFriend, () => PlayerInput.Tap(PanelView + "BtnFriend"));

            Assert.Equal(Stranger, add.inviteFriend.request.friendId);
            Assert.False(Friends.Players.ContainsKey(Stranger));
            PlayerInput.Tap(FinderView + "Close");
            Assert.False(Frames.IsActive((int)GameFrameID.FindFriendFrame));
            NoExceptions();
        }

        [Fact]
        public void FindByNameShowsThePlayerFound()
        {
            Fresh();
            OpenFriends();
            Nearby(r => { });
            PlayerInput.Type(FinderView + "InputName", "Dora");
            PBBaseMessage find;
            using (Answer((request, reply) =>
            {
                if (reply.findUser != null) reply.findUser.response.user = User(Stranger, "Dora");
                if (reply.getFriendPannel != null) reply.getFriendPannel.response.user = User(Stranger, "Dora");
            }))
            {
                find = Request(PBBaseMessage.Action.FindUser, () => PlayerInput.Tap(FinderView + "Find"));
                Client.WaitFor(PBBaseMessage.Action.GetFriendPannel, Client.ReceivedCount - 1);
            }

            Assert.Equal("Dora", find.findUser.request.name);
            Assert.True(Frame(GameFrameID.PlayerInteractionFrame).IsActive);
            Assert.Equal(Stranger, Get(Frame(GameFrameID.PlayerInteractionFrame), "UserId"));
            Assert.Equal("Dora", Text(PanelView + "Name"));
            NoExceptions();
        }

        [Fact]
        public void InvitesListedAreAcceptedOrRejected()
        {
            Fresh();
            Friends.InviteUsers.Clear();
            Friends.InviteUsers.Add(Inviter, new InviteUserInfo { User = User(Inviter, "Ivy") });
            OpenFriends();
            Assert.NotNull(GameObject.Find("/" + FriendsView + "Tabs/Request/Indicator"));
            PlayerInput.Tap(FriendsView + "Tabs/Request");
            const string row = "RequestListUI(Clone)/List/Grid(Clone)/Item(Clone)";
            Assert.Equal("Ivy", Text(row + "/Name"));

            using (PanelOf(Inviter, "Ivy"))
                Request(PBBaseMessage.Action.GetFriendPannel, () => PlayerInput.Tap(row));
            PBBaseMessage agree = Request(PBBaseMessage.Action.AgreeInvite, () => PlayerInput.Tap(PanelView + "BtnFriend"));
            Assert.Equal(Inviter, agree.agreeInvite.request.inviter);

            PBBaseMessage reject = Request(PBBaseMessage.Action.RejectInvite, () => PlayerInput.Tap(row + "/BtnDel"));
            Assert.Equal(new[] { Inviter }, reject.rejectInvite.request.inviter);
            PBBaseMessage all = Request(PBBaseMessage.Action.RejectInvite, () => PlayerInput.Tap("RequestListUI(Clone)/DelAll"));
            Assert.Equal(new[] { Inviter }, all.rejectInvite.request.inviter);
            NoExceptions();
        }

        [Fact]
        public void PowerGiftsAreSentAndCollected()
        {
            Fresh();
            Friends.PowerList.Clear();
            Friends.PowerList.Add(Friend, new PowerFriendInfo { Gift = new PBViewFriendGift { friendId = Friend, giftId = 77 } });
            Ann();

            PBBaseMessage one = Request(PBBaseMessage.Action.FriendOptGift, () => PlayerInput.Tap(FriendsView + "List/Grid/item0/Left/BtnSend"));
            PBBaseMessage all = Request(PBBaseMessage.Action.FriendOptGift, () => PlayerInput.Tap(FriendsView + "SendAll"));
            PlayerInput.Tap(FriendsView + "Tabs/Gift");
            Assert.Equal("1", Text(FriendsView + "GiftLabel/Num"));
            Assert.Equal("Ann", Text(FriendsView + "Gifts/Grid/GiftItem(Clone)/Name"));
            PBBaseMessage take = Request(PBBaseMessage.Action.FriendOptGift, () => PlayerInput.Tap(FriendsView + "Gifts/Grid/GiftItem(Clone)/BtnGet"));
            PBBaseMessage takeAll = Request(PBBaseMessage.Action.FriendOptGift, () => PlayerInput.Tap(FriendsView + "GetAll"));

            Assert.Equal(1, one.friendOptGift.request.operation);
            Assert.Equal(new[] { Friend }, one.friendOptGift.request.sendFriendId);
            Assert.Equal(new[] { Friend }, all.friendOptGift.request.sendFriendId);
            Assert.Equal(2, take.friendOptGift.request.operation);
            Assert.Equal(new[] { 77L }, take.friendOptGift.request.giftId);
            Assert.Equal(3, takeAll.friendOptGift.request.operation);
            Assert.Equal(new[] { 77L }, takeAll.friendOptGift.request.giftId);
            NoExceptions();
        }

        [Fact]
        public void PowerIsNotSentToFriendsThatHaveIt()
        {
            Fresh();
            Ann(hasSentGift: true);
            Assert.NotNull(GameObject.Find("/" + FriendsView + "List/Grid/item0/Left/BtnHasSent"));
            Assert.Null(GameObject.Find("/" + FriendsView + "List/Grid/item0/Left/BtnSend"));
            int mark = Client.ReceivedCount;
            PlayerInput.Tap(FriendsView + "SendAll");
            Client.RunFrames(5);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.FriendOptGift, mark));
            PlayerInput.Tap(FriendsView + "Close");
            Assert.False(Frames.IsActive((int)GameFrameID.FriendsFrame));
        }

        [Fact]
        public void AccountRecoveryClosesTheFrameThatAsked()
        {
            Fresh();
            // As the login view's find-account button opens it.
            Frames.Active((int)GameFrameID.FindUserFrame);
            PlayerInput.Type("FindUserUI(Clone)/Anchor/Panel/InputName", "someone@example.com");
            PBBaseMessage sent = Request(PBBaseMessage.Action.recoverAccount, () => PlayerInput.Tap("FindUserUI(Clone)/Anchor/Panel/Ok"));

            Assert.Equal("someone@example.com", sent.recoverAccount.request.accountName);
            Assert.False(Frames.IsActive((int)GameFrameID.FindUserFrame));
            NoExceptions();
        }

        // Mail

        // Each test has mails of its own: the client keeps what it downloaded across the tests.
        const long SystemMail = 501, PlayerMail = 502, NewMail = 503, ClaimedMail = 504, DeletedMail = 505, FavouriteMail = 506, AnsweredMail = 507;

        /// <summary>A mail as the server sends it: category 1 system mail, 2 player mail.</summary>
        static PBViewMailTransferContent Mail(long id, int category, long status)
        {
            var mail = new PBViewMailTransferContent { id = id, transferType = category - 1, status = status, title = "Mail " + id, content = "Hello", sender = User(Friend, "Ann") };
            if ((status & 1) != 0) mail.property.Add(new PBViewReward { type = 40000001, count = 2 });
            return mail;
        }

        /// <summary>Answers the request with the ids of the mail the server holds, and the download with those mails.</summary>
        static IDisposable MailServer(PBBaseMessage.Action action, params PBViewMailTransferContent[] mails)
        {
            return Answer((request, reply) =>
            {
                if (request.action == PBBaseMessage.Action.MailOperation && request.mailOperation.request.type == PBMailOperationMessage.Operation.DOWNLOAD)
                {
                    reply.mailOperation.response.mail.AddRange(mails.Where(m => request.mailOperation.request.ids.Contains(m.id)));
                }
                else if (request.action == action)
                {
                    PBCommonResponse common = (PBCommonResponse)Get(Get(reply, char.ToLower(action.ToString()[0]) + action.ToString().Substring(1)), "commonResponse");
                    common.hasMailId = true;
                    foreach (var m in mails) common.mailIds.AddRange(new[] { m.id, m.status });
                }
            });
        }

        /// <summary>The server holds the mails: a reply names them and the client downloads them.</summary>
        static void MailHeld(params PBViewMailTransferContent[] mails)
        {
            int mark = Client.ReceivedCount;
            using (MailServer(PBBaseMessage.Action.GetRandomUser, mails))
            {
                Request(PBBaseMessage.Action.GetRandomUser, () => Client.Send(new GUIMsg("FindUserFrameMsg")));
                Client.WaitFor(PBBaseMessage.Action.MailOperation, mark);
            }
            Frames.CloseAllActiveFrm();
            Client.RunFrames(2);
        }

        /// <summary>
        /// The mailbox opened from the main view, the tab's first row tapped: the mail shows, and a
        /// second later it is marked read.
        /// </summary>
        static PBBaseMessage OpenMail(string tab)
        {
            // The main view has no mail button: the message it sends.
            Client.Send(new GUIMsg("MailFrmMsg"));
            Client.RunFrames(2);
            PlayerInput.Tap("Mail2UI(Clone)/Tabs/" + tab);
            Client.RunFrames(2);
            return Request(PBBaseMessage.Action.MailOperation, () => PlayerInput.Tap("Mail2UI(Clone)/" + tab + "/Grid/item0"));
        }

        [Fact]
        public void MailBoxDownloadsTheMailNamedInAReplyAndShowsItNew()
        {
            Fresh();
            int mark = Client.ReceivedCount;
            MailHeld(Mail(SystemMail, 1, 1), Mail(PlayerMail, 2, 0));

            Assert.Equal(new[] { SystemMail, PlayerMail }, Client.Requests(PBBaseMessage.Action.MailOperation, mark).Single().mailOperation.request.ids);
            Assert.Equal(SystemMail, MailController.Instance.SystemMailItems.Single().ID);
            Assert.Equal("Ann", MailController.Instance.PlayerMailItems.Single().Sender);
            Assert.True(MailController.Instance.ShouldShowIndicator());
            Client.Send(new GUIMsg("MailFrmMsg"));
            Client.RunFrames(2);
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
            Assert.Equal(new[] { ClaimedMail }, OpenMail("System").mailOperation.request.ids);
            SysMailContentFrame frame = (SysMailContentFrame)Frame(GameFrameID.SysMailContentFrame);
            Assert.Equal("Mail " + ClaimedMail, Text("MailContentUI(Clone)/Title"));
            Assert.Equal("2", Text("MailContentUI(Clone)/Attachments/Grid/Item(Clone)/Count"));
            PBBaseMessage claim = Request(PBBaseMessage.Action.MailOperation, () => PlayerInput.Tap("MailContentUI(Clone)/GetAttachment"));

            Assert.Equal(PBMailOperationMessage.Operation.GET_PROPERTY, claim.mailOperation.request.type);
            Assert.Equal(new[] { ClaimedMail }, claim.mailOperation.request.ids);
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
            PlayerInput.Tap("MailContentAttachUI(Clone)/Remove");
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));

            int mark = Client.ReceivedCount;
            using (MailServer(PBBaseMessage.Action.MailOperation, Mail(NewMail, 2, 0)))
            {
                PlayerInput.Tap("CommonDialogUI(Clone)/Btn1/Sure");
                Client.RunUntil(() => Client.Requests(PBBaseMessage.Action.MailOperation, mark).Count == 2 && App.HttpManager.State == LittleEmpire2.Base.Network.Http.HttpManagerBase.SendingState.Idle);
                Client.RunFrames(2);
            }

            List<PBBaseMessage> sent = Client.Requests(PBBaseMessage.Action.MailOperation, mark);
            Assert.Equal(PBMailOperationMessage.Operation.DELETE, sent[0].mailOperation.request.type);
            Assert.Equal(new[] { DeletedMail }, sent[0].mailOperation.request.ids);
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
            PlayerInput.Tap(PanelView + "BtnMail");
            Client.RunFrames(1);
            Assert.Equal("Ann", Text("MailCompose2UI(Clone)/To"));
            PlayerInput.Type("MailCompose2UI(Clone)/Title", "Hi");
            PlayerInput.Type("MailCompose2UI(Clone)/Content", "Trade?");

            PBBaseMessage sent = Request(PBBaseMessage.Action.SendMail, () => PlayerInput.Tap("MailCompose2UI(Clone)/Send"));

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
            PlayerInput.Tap("MailContentAttachUI(Clone)/Reply");
            Client.RunFrames(1);

            MailComposeFrame compose = (MailComposeFrame)Frame(GameFrameID.MailComposeFrame);
            Assert.True(compose.IsActive);
            Assert.False(frame.IsActive);
            Assert.Equal("Ann", Text("MailCompose2UI(Clone)/To"));
            Assert.Equal(Friend, compose.OriginMailItem.SenderID);
            Assert.False(compose.IsAllianceMail);
        }

        // Chat

        /// <summary>
        /// The chat server, played by the test: it answers each request with success, its common
        /// response carrying the request's id, and lets the test fill the answer.
        /// </summary>
        sealed class ChatServer : IDisposable
        {
            static readonly DataModelSerializer serializer = new DataModelSerializer();
            static readonly Dictionary<PBChatBaseMessage.Action, string> parts = new Dictionary<PBChatBaseMessage.Action, string>
            {
                { PBChatBaseMessage.Action.LOGIN, "login" }, { PBChatBaseMessage.Action.ENTER, "enterChat" }, { PBChatBaseMessage.Action.EXIT, "exitChat" },
                { PBChatBaseMessage.Action.SEND, "send" }, { PBChatBaseMessage.Action.SYNC, "sync" }, { PBChatBaseMessage.Action.MESSAGE_DOWNLOAD, "messageDownload" },
            };
            readonly HttpListener listener = new HttpListener();
            public readonly string Url;
            public readonly List<PBChatBaseMessage> Received = new List<PBChatBaseMessage>();
            public Action<PBChatBaseMessage, PBChatBaseMessage> Answering = (request, answer) => { };

            public ChatServer()
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/chat/";
                free.Stop();
                listener.Prefixes.Add(Url);
                listener.Start();
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public List<PBChatBaseMessage> Of(PBChatBaseMessage.Action action)
            {
                lock (Received) return Received.Where(m => m.action == action).ToList();
            }

            void Serve()
            {
                while (true)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    MemoryStream body = new MemoryStream();
                    context.Request.InputStream.CopyTo(body);
                    body.Position = 0;
                    MemoryStream output = new MemoryStream();
                    foreach (PBChatBaseMessage request in serializer.DeserializeItems<PBChatBaseMessage>(body, PrefixStyle.Base128, 0).ToList())
                    {
                        lock (Received) Received.Add(request);
                        var part = typeof(PBChatBaseMessage).GetProperty(parts[request.action]);
                        object sent = part.GetValue(request);
                        object reply = Activator.CreateInstance(part.PropertyType);
                        int id = ((PBChatCommonRequest)sent.GetType().GetProperty("commonRequest").GetValue(sent)).id;
                        reply.GetType().GetProperty("commonResponse").SetValue(reply, new PBChatCommonResponse { id = id, success = true });
                        var response = reply.GetType().GetProperty("response");
                        if (response != null) response.SetValue(reply, Activator.CreateInstance(response.PropertyType));
                        PBChatBaseMessage answer = new PBChatBaseMessage { action = request.action };
                        part.SetValue(answer, reply);
                        Answering(request, answer);
                        serializer.SerializeWithLengthPrefix(output, answer, typeof(PBChatBaseMessage), PrefixStyle.Base128, 0);
                    }
                    byte[] bytes = output.ToArray();
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }

            public void Dispose()
            {
                listener.Close();
            }
        }

        /// <summary>The game server names the chat server in a reply's common response.</summary>
        static void ChatAt(ChatServer chat)
        {
            using (Answer(PBBaseMessage.Action.GetRandomUser, r => r.getRandomUser.commonResponse.chatServer = chat.Url))
                Request(PBBaseMessage.Action.GetRandomUser, () => Client.Send(new GUIMsg("FindUserFrameMsg")));
            Frames.CloseAllActiveFrm();
        }

        [Fact]
        public void ChatLogsInWithTheGameTokenAtTheServerTheGameNames()
        {
            Fresh();
            using (ChatServer chat = new ChatServer())
            {
                chat.Answering = (request, answer) => { if (answer.login != null) answer.login.response.conf = new PBChatLoginMessage.PBLoginConf { sendDuration = 12, allianceSendDuration = 6 }; };
                ChatAt(chat);
                // As the game login's reply does.
                ChatManager.Instance.OnGameLogin();
                Client.RunUntil(() => chat.Of(PBChatBaseMessage.Action.ENTER).Count == 1 && ChatManager.Instance.SendDuration == 12);

                Assert.Equal(DataSysUser.Token, chat.Of(PBChatBaseMessage.Action.LOGIN).Single().login.request.token);
                Assert.False(chat.Of(PBChatBaseMessage.Action.ENTER).Single().enterChat.request.crossArena);
                Assert.Equal(6, ChatManager.Instance.AllianceSendDuration);
            }
        }

        [Fact]
        public void CrossArenaChatLogsInAgainAtItsOwnServer()
        {
            Fresh();
            using (ChatServer home = new ChatServer())
            using (ChatServer arena = new ChatServer())
            {
                ChatAt(home);
                ChatManager.Instance.OnGameLogin();
                Client.RunUntil(() => home.Of(PBChatBaseMessage.Action.ENTER).Count == 1);
                // As the cross arena's switch does with the chat server it names.
                ChatManager.Instance.OnReceiveChatServerURL(arena.Url);
                ChatManager.Instance.LoginCrossArena();
                Client.RunUntil(() => arena.Of(PBChatBaseMessage.Action.ENTER).Count == 1);

                Assert.Equal(DataSysUser.Token, arena.Of(PBChatBaseMessage.Action.LOGIN).Single().login.request.token);
                Assert.True(arena.Of(PBChatBaseMessage.Action.ENTER).Single().enterChat.request.crossArena);
            }
        }

        [Fact]
        public void TextGoesToTheChannelShownAndComesBackInTheList()
        {
            Fresh();
            using (ChatServer chat = new ChatServer())
            {
                var said = new PBChatViewMessage.PBMessage { id = 901, message = "Hello all", roomType = PBChatViewMessage.RoomType.WORLD, type = PBChatViewMessage.MessageType.NORMAL, senderData = new PBChatViewMessage.PBMessageContent() };
                said.senderData.data.Add(new PBChatViewMessage.MessagePair { key = MessageConst.KEY_USER_DATA_USER_NAME, valueString = "Ann" });
                chat.Answering = (request, answer) => { if (answer.sync != null) answer.sync.response.messages.Add(said); };
                ChatAt(chat);
                ChatManager.Instance.OnGameLogin();
                DataSysTalk talk = (DataSysTalk)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK);
                talk.IsForbidden = false;
                Frames.Active((int)GameFrameID.TalkFrame);
                TalkFrameWrapper view = Frame(GameFrameID.TalkFrame).Root.GetComponent<TalkFrameWrapper>();
                PlayerInput.Type("TalkUI(Clone)/Input", "Hello all");
                PlayerInput.Tap("TalkUI(Clone)/BtnSend");
                Client.RunUntil(() => chat.Of(PBChatBaseMessage.Action.SEND).Count == 1 && view.GetComponentsInChildren<TalkVoiceItem>().Any(row => row.Text.text == "Hello all"));

                PBChatViewMessage.PBMessage sent = chat.Of(PBChatBaseMessage.Action.SEND).Single().send.request.message;
                Assert.Equal("Hello all", sent.message);
                Assert.Equal(PBChatViewMessage.RoomType.WORLD, sent.roomType);
                Assert.True(talk.IsForbidden);
                Assert.Equal(string.Empty, view.Inp.value);
                Assert.Equal("Hello all", view.GetComponentsInChildren<TalkVoiceItem>().Single(row => row.Text.text == "Hello all").Text.text);
                NoExceptions();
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
            for (int i = 0; i < speech.Length; i += encoder.FrameSize)
            {
                byte[] frame = new byte[encoder.FrameSize * 2];
                int length = encoder.Encode(speech, i, encoder.FrameSize, frame, 0, frame.Length);
                voice.Write(BitConverter.GetBytes(length), 0, 4);
                voice.Write(frame, 0, length);
            }
            var said = new PBChatViewMessage.PBMessage { id = 902, roomType = PBChatViewMessage.RoomType.WORLD, type = PBChatViewMessage.MessageType.VOICE, senderData = new PBChatViewMessage.PBMessageContent() };
            said.senderData.data.Add(new PBChatViewMessage.MessagePair { key = MessageConst.KEY_USER_DATA_USER_ID, valueLong = Friend });
            said.senderData.data.Add(new PBChatViewMessage.MessagePair { key = MessageConst.KEY_TALK_VOICE, valueInt = 1 });
            string cache = LittleEmpire2.GameLogic.Storage.StorageConfig.Instance.GetCachePathOfAudioID(902);
            File.Delete(cache);
            using (ChatServer chat = new ChatServer())
            {
                chat.Answering = (request, answer) =>
                {
                    if (answer.sync != null) answer.sync.response.messages.Add(said);
                    if (answer.messageDownload != null && request.messageDownload.request.id == 902) answer.messageDownload.response.voice = voice.ToArray();
                };
                ChatAt(chat);
                ChatManager.Instance.OnGameLogin();
                Frames.Active((int)GameFrameID.TalkFrame);
                TalkFrameWrapper view = Frame(GameFrameID.TalkFrame).Root.GetComponent<TalkFrameWrapper>();
                TalkVoiceItem row = null;
                Client.RunUntil(() => (row = view.GetComponentsInChildren<TalkVoiceItem>().FirstOrDefault(r => r.Dur.text == "1s")) != null);

                PlayerInput.Tap("TalkUI(Clone)/List/Grid/" + row.name + "/Voice");
                AudioSource speaker = view.GetComponent<AudioSource>();
                Client.RunUntil(() => speaker.isPlaying);

                Assert.Equal(voice.ToArray(), File.ReadAllBytes(cache));
                Assert.Equal(8000, speaker.clip.samples);
                NoExceptions();
            }
        }
    
        [Fact]
        public void SpeakerTestRecordsAndShowsTheSizes()
        {
            Fresh();
            Frames.Active((int)GameFrameID.TalkFrame);
            // Speaking instead of typing shows the speak button.
            PlayerInput.Tap("TalkUI(Clone)/TextFlag");
            PlayerInput.Tap("TalkUI(Clone)/BtnSpeak");
            Assert.True(Frame(GameFrameID.SpeakerTestFrame).IsActive);
            string saved = Path.Combine(Application.persistentDataPath, "voice.wav");
            File.Delete(saved);

            PlayerInput.Tap("SpeakerTest(Clone)/Record");
            Assert.True(GameObject.Find("/SpeakerTest(Clone)/Record/Pressed") != null);
            PlayerInput.Tap("SpeakerTest(Clone)/Stop");

            // Ten seconds at 8 kHz, as 4-byte samples.
            Assert.StartsWith("Raw Size: 312KB", Text("SpeakerTest(Clone)/Info"));
            Assert.True(File.Exists(saved));
            PlayerInput.Tap("SpeakerTest(Clone)/Close");
            PlayerInput.Tap("TalkUI(Clone)/SpeakFlag");
            NoExceptions();
        }
    }
}
