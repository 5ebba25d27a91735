/*
 * Describes a call that sends building positions. Its request holds a list of PBMoveMessage
 * entries, each with a key and a center point, and its response is empty. The envelope follows the
 * shared four-tag layout. A serializer type exists for the entry type as well as for the envelope
 * and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBMoveBuildingMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBMoveMessage
        {
            /// <summary>
            /// A float is written as a fixed 4-byte value, so coordinates keep only about seven
            /// significant digits.
            /// </summary>
            [ProtoMember(1)] public float centerX { get; set; }
            [ProtoMember(2)] public float centerY { get; set; }
            /// <summary>
            /// Each entry pairs one key with one center.
            /// </summary>
            [ProtoMember(3)] public long key { get; set; }
        }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Any number of entries can travel in one request. Each is written as its own tag 1
            /// submessage, in list order.
            /// </summary>
            [ProtoMember(1)] public List<PBMoveBuildingMessage.PBMoveMessage> buildings { get; set; } = new List<PBMoveBuildingMessage.PBMoveMessage>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBMoveBuildingMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMoveBuildingMessage> { }
    public sealed class PBMoveBuildingMessagePBMoveMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMoveBuildingMessage.PBMoveMessage> { }
    public sealed class PBMoveBuildingMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMoveBuildingMessage.PBRequest> { }
    public sealed class PBMoveBuildingMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMoveBuildingMessage.PBResponse> { }
}
