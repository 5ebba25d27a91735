// Stand-in for the chat server, served by the game server's stand-in on a path of its own URL
// (ChatUrl, which the login's reply names in commonResponse.chatServer): it answers the chat
// client's requests as ChatManager speaks them (length-prefixed PBChatBaseMessage, sent with
// POST): login with the game's token, enter, exit, send, sync and message download. It keeps the
// lines it is sent, each with its id, time and sender (from the player record), gives the lines of
// its rooms (world, alliance) back on each sync, and a voice line's content on its download. Every
// answer carries the request's id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.zenmera.ralrorexserver.proto.chat;
using LittleEmpire2.GameLogic.Chat;
using ProtoBuf;

namespace GameServer
{
    /// <summary>A line the chat keeps: the message as the rooms give it back, and a voice message's content.</summary>
    public class ChatLine
    {
        public PBChatViewMessage.PBMessage Message;
        public byte[] Voice;
    }

    public partial class Server
    {
        /// <summary>The lines said in the chat's rooms, in order. Lock Received to read or add.</summary>
        public readonly List<ChatLine> ChatLines = new List<ChatLine>();

        // The game's tokens, given at login; the chat's session: logged in, entered.
        readonly HashSet<string> tokens = new HashSet<string>();
        bool chatLoggedIn, chatEntered;

        byte[] AnswerChat(Stream body)
        {
            MemoryStream input = new MemoryStream();
            body.CopyTo(input);
            input.Position = 0;
            MemoryStream output = new MemoryStream();
            foreach (PBChatBaseMessage request in serializer.DeserializeItems<PBChatBaseMessage>(input, PrefixStyle.Base128, 0).ToList())
            {
                Receive(request, "chat " + request.action + " " + Json(request));
                serializer.SerializeWithLengthPrefix(output, AnswerChat(request), typeof(PBChatBaseMessage), PrefixStyle.Base128, 0);
            }
            return output.ToArray();
        }

        PBChatBaseMessage AnswerChat(PBChatBaseMessage request)
        {
            PBChatBaseMessage reply = new PBChatBaseMessage { action = request.action };
            switch (request.action)
            {
                case PBChatBaseMessage.Action.LOGIN:
                    lock (tokens) chatLoggedIn = tokens.Contains(request.login.request.token);
                    chatEntered = false;
                    reply.login = new PBChatLoginMessage { commonResponse = Common(request.login.commonRequest, chatLoggedIn), response = new PBChatLoginMessage.PBResponse() };
                    if (chatLoggedIn) reply.login.response.conf = ChatConf;
                    break;
                case PBChatBaseMessage.Action.ENTER:
                    chatEntered = chatLoggedIn;
                    reply.enterChat = new PBChatEnterChatMessage { commonResponse = Common(request.enterChat.commonRequest, chatEntered), response = new PBChatEnterChatMessage.PBResponse() };
                    break;
                case PBChatBaseMessage.Action.EXIT:
                    reply.exitChat = new PBChatExitChatMessage { commonResponse = Common(request.exitChat.commonRequest, chatEntered), response = new PBChatExitChatMessage.PBResponse() };
                    chatEntered = chatLoggedIn = false;
                    break;
                case PBChatBaseMessage.Action.SEND:
                    reply.send = new PBChatSendMessage { commonResponse = Common(request.send.commonRequest, chatEntered), response = new PBChatSendMessage.PBResponse() };
                    if (chatEntered) Say(request.send.request.message);
                    break;
                case PBChatBaseMessage.Action.SYNC:
                    reply.sync = new PBChatSyncMessage { commonResponse = Common(request.sync.commonRequest, chatEntered), response = new PBChatSyncMessage.PBResponse() };
                    if (chatEntered)
                        lock (Received) reply.sync.response.messages.AddRange(ChatLines.Select(l => l.Message));
                    break;
                case PBChatBaseMessage.Action.MESSAGE_DOWNLOAD:
                    ChatLine line;
                    lock (Received) line = ChatLines.FirstOrDefault(l => l.Message.id == request.messageDownload.request.id);
                    reply.messageDownload = new PBChatMessageDownloadMessage { commonResponse = Common(request.messageDownload.commonRequest, chatEntered && line != null), response = new PBChatMessageDownloadMessage.PBResponse() };
                    if (chatEntered && line != null) reply.messageDownload.response.voice = line.Voice;
                    break;
            }
            return reply;
        }

        static PBChatCommonResponse Common(PBChatCommonRequest request, bool success)
        {
            return new PBChatCommonResponse { id = request.id, success = success };
        }

        /// <summary>Keeps the player's line in the room it names, with its id, time and sender.</summary>
        void Say(PBChatViewMessage.PBMessage message)
        {
            message.sendTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            message.senderData = new PBChatViewMessage.PBMessageContent();
            message.senderData.data.Add(new PBChatViewMessage.MessagePair { key = MessageConst.KEY_USER_DATA_USER_ID, valueLong = City.userInfo.id });
            message.senderData.data.Add(new PBChatViewMessage.MessagePair { key = MessageConst.KEY_USER_DATA_USER_NAME, valueString = City.userInfo.name });
            message.senderData.data.Add(new PBChatViewMessage.MessagePair { key = MessageConst.KEY_USER_DATA_USER_ICON, valueInt = City.userInfo.icon });
            message.senderData.data.Add(new PBChatViewMessage.MessagePair { key = MessageConst.KEY_USER_DATA_ISVIP, valueInt = City.vip != null && City.vip.vipLevel > 0 ? 1 : 0 });
            lock (Received)
            {
                message.id = ChatLines.Count == 0 ? 1 : ChatLines.Max(l => l.Message.id) + 1;
                ChatLines.Add(new ChatLine { Message = message });
            }
        }
    }
}
