/*
 * Holds the shared chat message shapes as nested types of an outer contract that itself has no
 * fields. PBMessage is one chat entry, and its messageContent and senderData each hold a
 * PBMessageContent, which is a list of MessagePair nodes. A MessagePair can nest further pairs,
 * forming a key/value tree. The enums have no explicit numbers, so their wire values follow
 * declaration order.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace com.zenmera.ralrorexserver.proto.chat
{
    [ProtoContract]
    public class PBChatViewMessage
    {

        [ProtoContract]
        public class MessagePair
        {
            [ProtoMember(1)] public string key { get; set; }
            /// <summary>
            /// Each pair can hold child pairs, so content forms a tree of any depth. The tree must
            /// stay acyclic, because a pair that contains itself cannot be written out.
            /// </summary>
            [ProtoMember(2)] public List<PBChatViewMessage.MessagePair> pair { get; set; } = new List<PBChatViewMessage.MessagePair>();
            /// <summary>
            /// valueInt, valueLong and valueString sit side by side, and the contract does not mark
            /// which one a pair uses. Unset numbers read as 0 and an unset string reads as null.
            /// </summary>
            [ProtoMember(3)] public int valueInt { get; set; }
            [ProtoMember(4)] public long valueLong { get; set; }
            [ProtoMember(5)] public string valueString { get; set; }
        }

        /// <summary>
        /// MessagePair.key is a string rather than this enum, so the contract does not restrict
        /// keys to its members.
        /// </summary>
        public enum MessagePairKey
        {
            DESC,
        }

        public enum MessageType
        {
            /// <summary>
            /// Members take 0 to 3 by position: NORMAL 0, VOICE 1, WARRIOR_HELP 2, WARRIOR_ROB 3.
            /// New members belong at the end, because inserting one shifts the later values and old
            /// messages would then decode as the wrong type.
            /// </summary>
            NORMAL,
            VOICE,
            WARRIOR_HELP,
            WARRIOR_ROB,
        }

        [ProtoContract]
        public class PBMessage
        {
            [ProtoMember(1)] public long id { get; set; }
            [ProtoMember(2)] public string message { get; set; }
            /// <summary>
            /// messageContent and senderData share the PBMessageContent type, so both are lists of
            /// pairs rather than fixed fields.
            /// </summary>
            [ProtoMember(3)] public PBChatViewMessage.PBMessageContent messageContent { get; set; }
            /// <summary>
            /// WORLD and NORMAL are the zero values, so a new PBMessage reads as a NORMAL message
            /// in WORLD until these are set, and those values are omitted on the wire.
            /// </summary>
            [ProtoMember(4)] public PBChatViewMessage.RoomType roomType { get; set; }
            /// <summary>
            /// sendTime is a long with no unit set by the contract.
            /// </summary>
            [ProtoMember(5)] public long sendTime { get; set; }
            [ProtoMember(6)] public PBChatViewMessage.PBMessageContent senderData { get; set; }
            [ProtoMember(7)] public PBChatViewMessage.MessageType type { get; set; }
        }

        [ProtoContract]
        public class PBMessageContent
        {
            [ProtoMember(1)] public List<PBChatViewMessage.MessagePair> data { get; set; } = new List<PBChatViewMessage.MessagePair>();
        }

        public enum RoomType
        {
            /// <summary>
            /// By position WORLD is 0 and ALLIANCE is 1. Reordering the two members would swap
            /// their meaning in messages already sent.
            /// </summary>
            WORLD,
            ALLIANCE,
        }
    }

    public sealed class PBChatViewMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatViewMessage> { }
    public sealed class PBChatViewMessageMessagePairSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatViewMessage.MessagePair> { }
    public sealed class PBChatViewMessageMessagePairKeySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatViewMessage.MessagePairKey> { }
    public sealed class PBChatViewMessageMessageTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatViewMessage.MessageType> { }
    public sealed class PBChatViewMessagePBMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatViewMessage.PBMessage> { }
    public sealed class PBChatViewMessagePBMessageContentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatViewMessage.PBMessageContent> { }
    public sealed class PBChatViewMessageRoomTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChatViewMessage.RoomType> { }
}
