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
        }

        static DataSysFriends Friends { get { return (DataSysFriends)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS); } }

        static PBViewUserSimple User(long id, string name)
        {
            return new PBViewUserSimple { id = id, name = name };
        }

        /// <summary>The player panel for a user, as a list row opens it.</summary>
        static GUIFrame Panel(long id, int type)
        {
            GUIFrame panel = Frame(GameFrameID.PlayerInteractionFrame);
            Request(PBBaseMessage.Action.GetFriendPannel, () => panel.GetType().GetMethod("ShowFrame").Invoke(panel, new object[] { id, type }));
            return panel;
        }

        // Friends

        [Fact]
        public void FriendListShowsTheFriendsTheServerGives()
        {
            Fresh();
            Friends.Friends.Clear();
            Frames.Active((int)GameFrameID.FriendsFrame);
            using (Answer(PBBaseMessage.Action.GetRandomUser, r => r.getRandomUser.commonResponse.create = new PBViewCreate { friends = { User(Friend, "Ann") } }))
                Request(PBBaseMessage.Action.GetRandomUser, () => Call("HttpSocialSender", "SendGetAroundPlayerListRequset"));

            Assert.Equal("Ann", Friends.Friends[Friend].User.name);
            FriendItemGroup row = Frame(GameFrameID.FriendsFrame).Root.GetComponentInChildren<FriendItemGroup>();
            Assert.Equal("Ann", row.Items[0].Name.text);
            NoExceptions();
        }

        [Fact]
        public void NearbyPlayersOpenTheFinderAndAddingOneSendsTheRequest()
        {
            Fresh();
            Frames.Active((int)GameFrameID.FriendsFrame);
            using (Answer(PBBaseMessage.Action.GetRandomUser, r => r.getRandomUser.response.users.Add(User(Stranger, "Sam"))))
                Request(PBBaseMessage.Action.GetRandomUser, () => Client.Send(new GUIMsg("FindUserFrameMsg")));
            Assert.Equal("Sam", Friends.Players[Stranger].User.name);
            Assert.True(Frames.IsActive((int)GameFrameID.FindFriendFrame));

            Panel(Stranger, 1);
            PBBaseMessage add = Request(PBBaseMessage.Action.InviteFriend, () => Client.Send(new GUIMsg("InviteFriendMsg")));

            Assert.Equal(Stranger, add.inviteFriend.request.friendId);
            Assert.False(Friends.Players.ContainsKey(Stranger));
            NoExceptions();
        }

        [Fact]
        public void FindByNameShowsThePlayerFound()
        {
            Fresh();
            Frames.Active((int)GameFrameID.FindFriendFrame);
            PlayerInput.Type("FindFriendUI(Clone)/Anchor/Panel/InputName", "Dora");
            PBBaseMessage find;
            using (Answer(PBBaseMessage.Action.FindUser, r => r.findUser.response.user = User(Stranger, "Dora")))
                find = Request(PBBaseMessage.Action.FindUser, () => Client.Send(new GUIMsg("FindFriendMsg")));
            Client.WaitFor(PBBaseMessage.Action.GetFriendPannel, Client.ReceivedCount - 1);

            Assert.Equal("Dora", find.findUser.request.name);
            GUIFrame panel = Frame(GameFrameID.PlayerInteractionFrame);
            Assert.True(panel.IsActive);
            Assert.Equal(Stranger, Get(panel, "UserId"));
            NoExceptions();
        }

        [Fact]
        public void InvitesAreAcceptedOrRejected()
        {
            Fresh();
            Friends.InviteUsers.Clear();
            Friends.InviteUsers.Add(Inviter, new InviteUserInfo { User = User(Inviter, "Ivy") });
            Panel(Inviter, 2);
            PBBaseMessage agree = Request(PBBaseMessage.Action.AgreeInvite, () => Client.Send(new GUIMsg("InviteFriendMsg")));
            Assert.Equal(Inviter, agree.agreeInvite.request.inviter);

            Panel(Inviter, 2);
            PBBaseMessage reject = Request(PBBaseMessage.Action.RejectInvite, () => Client.Send(new GUIMsg("DeleteFriendMsg")));
            Assert.Equal(new[] { Inviter }, reject.rejectInvite.request.inviter);

            Frames.Active((int)GameFrameID.RequestListFrame);
            PBBaseMessage all = Request(PBBaseMessage.Action.RejectInvite, () => Client.Send(new GUIMsg("DelAllReqMsg")));
            Assert.Equal(new[] { Inviter }, all.rejectInvite.request.inviter);
            NoExceptions();
        }

        [Fact]
        public void FriendIsDeletedAndABlockedPlayerUnblockedFromThePanel()
        {
            Fresh();
            Panel(Friend, 0);
            PBBaseMessage delete = Request(PBBaseMessage.Action.DeleteFriend, () => Client.Send(new GUIMsg("DeleteFriendMsg")));
            Assert.Equal(Friend, delete.deleteFriend.request.friendId);
            Assert.False(Frames.IsActive((int)GameFrameID.PlayerInteractionFrame));

            Panel(Stranger, 3);
            PBBaseMessage unblock = Request(PBBaseMessage.Action.FriendRemBlack, () => Client.Send(new GUIMsg("DeleteFriendMsg")));
            Assert.Equal(Stranger, unblock.friendRemBlack.request.friendId);
            NoExceptions();
        }

        [Fact]
        public void PanelShowsThePlayerAndVisitingAsksForTheirCity()
        {
            Fresh();
            int mark = Client.ReceivedCount;
            GUIFrame panel;
            using (Answer(PBBaseMessage.Action.GetFriendPannel, r => { r.getFriendPannel.response.user = User(Friend, "Ann"); r.getFriendPannel.response.power = 1234; }))
                panel = Panel(Friend, 0);
            PBBaseMessage sent = Client.Requests(PBBaseMessage.Action.GetFriendPannel, mark).Single();
            Assert.Equal(Friend, sent.getFriendPannel.request.userId);
            Assert.True(panel.IsActive);
            Assert.Equal("Ann", ((PBViewUserSimple)Get(panel, "User")).name);
            Assert.Equal(1234, Get(panel, "Power"));

            PBBaseMessage visit;
            // The visited city is a scene of its own, which is not in the project.
            using (Answer(PBBaseMessage.Action.VisitUser, r => r.visitUser.commonResponse.success = false))
                visit = Request(PBBaseMessage.Action.VisitUser, () => Client.Send(new GUIMsg("VisitFriendMsg")));
            Assert.Equal(Friend, visit.visitUser.request.userId);
            Assert.Equal(0, Friends.VisitType);
            Assert.False(panel.IsActive);
        }

        [Fact]
        public void PowerGiftsAreSentAndCollected()
        {
            Fresh();
            Friends.Friends.Clear();
            Friends.Friends.Add(Friend, new FriendInfo { User = User(Friend, "Ann") });
            Friends.PowerList.Clear();
            Friends.PowerList.Add(Friend, new PowerFriendInfo { Gift = new PBViewFriendGift { friendId = Friend, giftId = 77 } });
            Frames.Active((int)GameFrameID.FriendsFrame);

            PBBaseMessage one = Request(PBBaseMessage.Action.FriendOptGift, () => Client.Send(new FriendSentPowerMsg("FriendSentPowerMsg") { Id = Friend }));
            PBBaseMessage all = Request(PBBaseMessage.Action.FriendOptGift, () => Client.Send(new GUIMsg("SendAllPowerMsg")));
            PBBaseMessage take = Request(PBBaseMessage.Action.FriendOptGift, () => Client.Send(new FriendGetPowerMsg("FriendGetPowerMsg") { Id = Friend, GiftId = 77 }));
            PBBaseMessage takeAll = Request(PBBaseMessage.Action.FriendOptGift, () => Client.Send(new GUIMsg("GetAllPowerMsg")));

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
            Friends.Friends.Clear();
            Friends.Friends.Add(Friend, new FriendInfo { User = User(Friend, "Ann"), HasSendGift = true });
            Frames.Active((int)GameFrameID.FriendsFrame);
            int mark = Client.ReceivedCount;
            Client.Send(new GUIMsg("SendAllPowerMsg"));
            Client.RunFrames(5);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.FriendOptGift, mark));
        }

        [Fact]
        public void AccountRecoveryClosesTheFrameThatAsked()
        {
            Fresh();
            Frames.Active((int)GameFrameID.FindUserFrame);
            // The account name field of the frame's view.
            Transform field = Frame(GameFrameID.FindUserFrame).Root.transform;
            foreach (string part in new[] { "Anchor", "Panel", "InputName", "i#text_304" })
            {
                Transform child = new GameObject(part).transform;
                child.parent = field;
                field = child;
            }
            field.gameObject.AddComponent<UILabel>().text = "someone@example.com";
            PBBaseMessage sent = Request(PBBaseMessage.Action.recoverAccount, () => Client.Send(new GUIMsg("FindAccountOkMsg")));

            Assert.Equal("someone@example.com", sent.recoverAccount.request.accountName);
            Assert.False(Frames.IsActive((int)GameFrameID.FindUserFrame));
            NoExceptions();
        }

        // Mail

        const long SystemMail = 501, PlayerMail = 502, NewMail = 503;

        /// <summary>A mail as the server sends it: category 1 system mail, 2 player mail.</summary>
        static PBViewMailTransferContent Mail(long id, int category, long status)
        {
            var mail = new PBViewMailTransferContent { id = id, transferType = category - 1, status = status, title = "Mail " + id, content = "Hello", sender = User(Friend, "Ann") };
            if ((status & 1) != 0) mail.property.Add(new PBViewReward { type = 40000001, count = 2 });
            return mail;
        }

        static MailItem Item(long id, int category, long status)
        {
            return (MailItem)MailFactory.CreateMail(Mail(id, category, status));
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

        [Fact]
        public void MailBoxDownloadsTheMailNamedInAReplyAndShowsItNew()
        {
            Fresh();
            int mark = Client.ReceivedCount;
            using (MailServer(PBBaseMessage.Action.GetRandomUser, Mail(SystemMail, 1, 1), Mail(PlayerMail, 2, 0)))
            {
                Request(PBBaseMessage.Action.GetRandomUser, () => Call("HttpSocialSender", "SendGetAroundPlayerListRequset"));
                Client.WaitFor(PBBaseMessage.Action.MailOperation, mark);
            }

            Assert.Equal(new[] { SystemMail, PlayerMail }, Client.Requests(PBBaseMessage.Action.MailOperation, mark).Single().mailOperation.request.ids);
            Assert.Equal(SystemMail, MailController.Instance.SystemMailItems.Single().ID);
            Assert.Equal("Ann", MailController.Instance.PlayerMailItems.Single().Sender);
            Assert.True(MailController.Instance.ShouldShowIndicator());
            Frames.Active((int)GameFrameID.MailUIFrame);
            Assert.False(MailController.Instance.ShouldShowIndicator());
            NoExceptions();
        }

        [Fact]
        public void ClaimingASystemMailsAttachmentShowsTheRewards()
        {
            Fresh();
            SysMailContentFrame frame = (SysMailContentFrame)Frame(GameFrameID.SysMailContentFrame);
            frame.Item = Item(SystemMail, 1, 1);
            Frames.Active((int)GameFrameID.SysMailContentFrame);
            Client.RunFrames(70);
            PBBaseMessage claim = Request(PBBaseMessage.Action.MailOperation, () => Client.Send(new GUIMsg("OnSMUIGetAttachmentBtn")));

            Assert.Equal(PBMailOperationMessage.Operation.GET_PROPERTY, claim.mailOperation.request.type);
            Assert.Equal(new[] { SystemMail }, claim.mailOperation.request.ids);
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
            PlayerMailContentFrame frame = (PlayerMailContentFrame)Frame(GameFrameID.PlayerMailContentFrame);
            frame.Item = Item(PlayerMail, 2, 0);
            Frames.Active((int)GameFrameID.PlayerMailContentFrame);
            Client.Send(new GUIMsg("OnUIRemoveBtn"));
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));

            int mark = Client.ReceivedCount;
            using (MailServer(PBBaseMessage.Action.MailOperation, Mail(NewMail, 2, 0)))
            {
                Request(PBBaseMessage.Action.MailOperation, () => Client.Send(new GUIMsg("CommonDialogSure")));
                Client.RunUntil(() => Client.Requests(PBBaseMessage.Action.MailOperation, mark).Count == 2 && App.HttpManager.State == LittleEmpire2.Base.Network.Http.HttpManagerBase.SendingState.Idle);
                Client.RunFrames(2);
            }

            List<PBBaseMessage> sent = Client.Requests(PBBaseMessage.Action.MailOperation, mark);
            Assert.Equal(PBMailOperationMessage.Operation.DELETE, sent[0].mailOperation.request.type);
            Assert.Equal(new[] { PlayerMail }, sent[0].mailOperation.request.ids);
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
            PlayerMailContentFrame frame = (PlayerMailContentFrame)Frame(GameFrameID.PlayerMailContentFrame);
            frame.Item = Item(PlayerMail, 2, 0);
            Frames.Active((int)GameFrameID.PlayerMailContentFrame);
            PBBaseMessage favourite = Request(PBBaseMessage.Action.MailOperation, () => Client.Send(new GUIMsg("OnUIFavoriteBtn")));

            Assert.Equal(PBMailOperationMessage.Operation.FAVORITE, favourite.mailOperation.request.type);
            Assert.Equal(new[] { PlayerMail }, favourite.mailOperation.request.ids);
            Assert.True(frame.IsActive);
            NoExceptions();
        }

        [Fact]
        public void MailComposedFromThePanelGoesToThePlayerShownAsReceiver()
        {
            Fresh();
            using (Answer(PBBaseMessage.Action.GetFriendPannel, r => r.getFriendPannel.response.user = User(Friend, "Ann")))
                Panel(Friend, 0);
            Client.Send(new GUIMsg("SendMailMsg"));
            MailComposeFrame compose = (MailComposeFrame)Frame(GameFrameID.MailComposeFrame);
            MailComposeFrameWrapper view = compose.Root.AddComponent<MailComposeFrameWrapper>();
            view.ToLabel = Part<UILabel>();
            view.TitleLabel = Part<UILabel>();
            view.TitleLabel.text = "Hi";
            view.ContentInput = Part<UIInput>();
            view.ContentInput.value = "Trade?";
            Client.RunFrames(1);
            Assert.Equal("Ann", view.ToLabel.text);

            PBBaseMessage sent = Request(PBBaseMessage.Action.SendMail, () => Client.Send(new GUIMsg("OnUISendBtn")));

            Assert.Equal(Friend, sent.sendMail.request.receiverId);
            Assert.Equal("Trade?", sent.sendMail.request.content);
            Assert.False(compose.IsActive);
            NoExceptions();
        }

        [Fact]
        public void ReplyToAPlayerMailIsComposedToItsSender()
        {
            Fresh();
            PlayerMailContentFrame frame = (PlayerMailContentFrame)Frame(GameFrameID.PlayerMailContentFrame);
            frame.Item = Item(PlayerMail, 2, 0);
            Frames.Active((int)GameFrameID.PlayerMailContentFrame);
            Client.Send(new GUIMsg("OnUIReplyBtn"));

            MailComposeFrame compose = (MailComposeFrame)Frame(GameFrameID.MailComposeFrame);
            Assert.True(compose.IsActive);
            Assert.False(frame.IsActive);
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
                Request(PBBaseMessage.Action.GetRandomUser, () => Call("HttpSocialSender", "SendGetAroundPlayerListRequset"));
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
                view.Inp.value = "Hello all";
                view.OnSend();
                Client.RunUntil(() => chat.Of(PBChatBaseMessage.Action.SEND).Count == 1 && view.GetComponentsInChildren<TalkVoiceItem>().Any(row => row.Text.text == "Hello all"));

                PBChatViewMessage.PBMessage sent = chat.Of(PBChatBaseMessage.Action.SEND).Single().send.request.message;
                Assert.Equal("Hello all", sent.message);
                Assert.Equal(PBChatViewMessage.RoomType.WORLD, sent.roomType);
                Assert.True(talk.IsForbidden);
                Assert.Equal(string.Empty, view.Inp.value);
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

                row.OnClickVoice();
                AudioSource speaker = view.GetComponent<AudioSource>();
                Client.RunUntil(() => speaker.isPlaying);

                Assert.Equal(voice.ToArray(), File.ReadAllBytes(cache));
                Assert.Equal(8000, speaker.clip.samples);
                float[] played = new float[8000];
                speaker.clip.GetData(played, 0);
                Assert.Equal(speech[101] / (float)short.MaxValue, played[101], 4);
                NoExceptions();
            }
        }
    }
}
