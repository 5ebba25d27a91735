/*
 * Defines the chat protocol's envelope message and its Action enum. The serializer classes have no
 * members of their own; ProtoMessageSerializer does all reading and writing through the
 * [ProtoMember] tags.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    /// <summary>
    /// One request or answer to the chat server: action names the sub-message that is set.
    /// </summary>
    [ProtoContract]
    public class PBChatBaseMessage
    {
        /// <summary>
        /// There is no actionSpecified, so ENTER (value 0) is never written and reads back as the
        /// default.
        /// </summary>
        [ProtoMember(1)] public Action action { get; set; }
        [ProtoMember(2)] public PBChatBroadCastMessage broadCast { get; set; }
        [ProtoMember(3)] public PBChatEnterChatMessage enterChat { get; set; }
        [ProtoMember(4)] public PBChatExitChatMessage exitChat { get; set; }
        [ProtoMember(5)] public PBChatIncrementMsgNumMessage incrementMsgNum { get; set; }
        [ProtoMember(6)] public PBChatListServerSessionsMessage listServerSessions { get; set; }
        [ProtoMember(7)] public PBChatLoginMessage login { get; set; }
        [ProtoMember(8)] public PBChatMessageDownloadMessage messageDownload { get; set; }
        [ProtoMember(9)] public PBChatSendMessage send { get; set; }
        [ProtoMember(10)] public PBChatServerSendMessage serverSend { get; set; }
        [ProtoMember(11)] public PBChatSyncMessage sync { get; set; }

        /// <summary>
        /// Values run from 0 (ENTER) to 9 (SERVER_SEND) in declaration order, and those numbers are
        /// what go on the wire.
        /// </summary>
        public enum Action
        {
            ENTER,
            EXIT,
            LOGIN,
            SEND,
            SYNC,
            MESSAGE_DOWNLOAD,
            BROADCAST,
            INCREMENT_MSG_NUM,
            LIST_SERVER_SESSIONS,
            SERVER_SEND,
        }
    }

    public sealed class PBChatBaseMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatBaseMessage> { }
    public sealed class PBChatBaseMessageActionSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatBaseMessage.Action> { }
}
