using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using com.zenmera.ralrorex;
using com.zenmera.ralrorexserver.proto.chat;
using LittleEmpire2.GameLogic.DataSystem;
using ProtoBuf;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Chat
{
    /// <summary>
    /// The chat client. The game server names the chat server (the cross arena has its own); after
    /// the game login the client logs in there and enters the chat (the game login asks for it
    /// before it handles the reply's common response that names the server, so the login waits
    /// for the name). Requests go to the chat server
    /// as length-prefixed PBChatBaseMessage over HTTP, each with its own request ID; like the game's
    /// own HTTP client, a request is checked once a frame on the game's thread (a coroutine of the
    /// MainThreadExecutor) and its answers are handed to MessageDistributor. A request that fails
    /// closes the connection.
    /// </summary>
    public class ChatManager
    {
        private static ChatManager instance;

        private readonly DataModelSerializer serializer = new DataModelSerializer();
        private string serverUrl;
        private bool loggedIn;
        private bool loginWaiting;
        private bool crossArena;
        private int lastRequestID;

        /// <summary>
        /// Seconds between two messages to the world and to the alliance channel; the chat server
        /// gives them at login.
        /// </summary>
        public int SendDuration;
        public int AllianceSendDuration;

        public static ChatManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ChatManager();
                }
                return instance;
            }
        }

        public static void Log(string message)
        {
            Logger.Log("[Chat] " + message);
        }

        public void OnReceiveChatServerURL(string url)
        {
            serverUrl = url;
            Log("Chat server: " + url);
            if (loginWaiting)
            {
                Login();
            }
        }

        public void OnGameLogin()
        {
            crossArena = false;
            Login();
        }

        public void LoginCrossArena()
        {
            crossArena = true;
            Login();
        }

        public void OnGameLogout()
        {
            if (loggedIn)
            {
                PBChatBaseMessage message = new PBChatBaseMessage { action = PBChatBaseMessage.Action.EXIT };
                message.exitChat = new PBChatExitChatMessage { commonRequest = NewCommonRequest() };
                Send(message);
            }
            loggedIn = false;
            loginWaiting = false;
            crossArena = false;
            DataSysTalk talk = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK) as DataSysTalk;
            if (talk != null)
            {
                talk.TalkInfos.Clear();
                talk.Reset();
            }
        }

        /// <summary>
        /// Returns the ID the answer carries in its commonResponse.
        /// </summary>
        public int SendSyncMessage()
        {
            PBChatBaseMessage message = new PBChatBaseMessage { action = PBChatBaseMessage.Action.SYNC };
            message.sync = new PBChatSyncMessage { commonRequest = NewCommonRequest() };
            Send(message);
            return message.sync.commonRequest.id;
        }

        /// <summary>
        /// Asks for the content (a voice clip) of one message; returns the ID its answer carries.
        /// </summary>
        public int SendDownloadMessage(long messageID)
        {
            PBChatBaseMessage message = new PBChatBaseMessage { action = PBChatBaseMessage.Action.MESSAGE_DOWNLOAD };
            message.messageDownload = new PBChatMessageDownloadMessage { commonRequest = NewCommonRequest(), request = new PBChatMessageDownloadMessage.PBRequest() };
            message.messageDownload.request.id = messageID;
            Send(message);
            return message.messageDownload.commonRequest.id;
        }

        /// <summary>
        /// Sends a line of text to the world or the alliance channel; returns the ID its answer
        /// carries.
        /// </summary>
        public int SendChatMessage(PBChatViewMessage.RoomType roomType, string text)
        {
            PBChatBaseMessage message = new PBChatBaseMessage { action = PBChatBaseMessage.Action.SEND };
            message.send = new PBChatSendMessage { commonRequest = NewCommonRequest(), request = new PBChatSendMessage.PBRequest() };
            message.send.request.message = new PBChatViewMessage.PBMessage { message = text, roomType = roomType, type = PBChatViewMessage.MessageType.NORMAL };
            Send(message);
            return message.send.commonRequest.id;
        }

        private void Login()
        {
            loginWaiting = string.IsNullOrEmpty(serverUrl) || DataSysUser.Token == null;
            if (loginWaiting)
            {
                Log("No chat server or no game login yet.");
                return;
            }
            PBChatBaseMessage login = new PBChatBaseMessage { action = PBChatBaseMessage.Action.LOGIN };
            login.login = new PBChatLoginMessage { commonRequest = NewCommonRequest(), request = new PBChatLoginMessage.PBRequest() };
            login.login.request.token = DataSysUser.Token;
            PBChatBaseMessage enter = new PBChatBaseMessage { action = PBChatBaseMessage.Action.ENTER };
            enter.enterChat = new PBChatEnterChatMessage { commonRequest = NewCommonRequest(), request = new PBChatEnterChatMessage.PBRequest() };
            enter.enterChat.request.crossArena = crossArena;
            Send(login, enter);
        }

        private PBChatCommonRequest NewCommonRequest()
        {
            return new PBChatCommonRequest { id = ++lastRequestID };
        }

        private void Send(params PBChatBaseMessage[] messages)
        {
            if (string.IsNullOrEmpty(serverUrl))
            {
                Log("No chat server to send to.");
                return;
            }
            byte[] body;
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (PBChatBaseMessage message in messages)
                {
                    serializer.SerializeWithLengthPrefix(stream, message, typeof(PBChatBaseMessage), PrefixStyle.Base128, 0);
                }
                body = stream.ToArray();
            }
            // The executor runs the wait; the listeners of the answers post to it as well.
            if (MainThreadExecutor.Instance == null)
            {
                GameObject executor = new GameObject("MainThreadExecutor");
                UnityEngine.Object.DontDestroyOnLoad(executor);
                executor.AddComponent<MainThreadExecutor>();
            }
            HTTP.Request request = new HTTP.Request("POST", serverUrl, body);
            request.Send();
            MainThreadExecutor.Instance.StartCoroutine(Receive(request));
        }

        private IEnumerator Receive(HTTP.Request request)
        {
            while (!request.isDone)
            {
                yield return null;
            }
            if (request.exception != null || request.response == null || request.response.status != 200)
            {
                Log("Chat request failed: " + (request.exception != null ? request.exception.Message : (request.response == null ? "no response" : "HTTP " + request.response.status)));
                loggedIn = false;
                MessageDistributor.Instance.CloseConnection();
                yield break;
            }
            List<PBChatBaseMessage> answers = new List<PBChatBaseMessage>();
            try
            {
                using (MemoryStream stream = new MemoryStream(request.response.bytes))
                {
                    answers.AddRange(serializer.DeserializeItems<PBChatBaseMessage>(stream, PrefixStyle.Base128, 0));
                }
            }
            catch (Exception e)
            {
                Log("Bad chat answer: " + e.Message);
                yield break;
            }
            foreach (PBChatBaseMessage answer in answers)
            {
                if (answer.login != null && answer.login.commonResponse != null && answer.login.commonResponse.success)
                {
                    loggedIn = true;
                    if (answer.login.response != null && answer.login.response.conf != null)
                    {
                        SendDuration = answer.login.response.conf.sendDuration;
                        AllianceSendDuration = answer.login.response.conf.allianceSendDuration;
                    }
                }
                if (answer.sync != null && answer.sync.response != null)
                {
                    StoreMessages(answer.sync.response.messages);
                }
                MessageDistributor.Instance.Distribute(answer);
            }
        }

        /// <summary>
        /// Keeps the received lines in DataSysTalk, where the talk frame reads them, before the
        /// listeners hear of them.
        /// </summary>
        private static void StoreMessages(List<PBChatViewMessage.PBMessage> messages)
        {
            DataSysTalk talk = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK) as DataSysTalk;
            if (talk == null)
            {
                return;
            }
            foreach (PBChatViewMessage.PBMessage m in messages)
            {
                talk.AddOrUpdateInfo(new TalkItemInfo { Msg = m, MsgId = m.id });
            }
        }
    }
}
