/*
 * Wraps a protobuf-net call that sends a hero id, in the field named hero, together with an int
 * position, and returns an empty response body. Sealed serializer subclasses cover the envelope
 * and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHeroCanFightMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long hero { get; set; }
            /// <summary>
            /// A plain int with no range check in this type; an unassigned position reads as 0.
            /// </summary>
            [ProtoMember(2)] public int pos { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBHeroCanFightMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroCanFightMessage> { }
    public sealed class PBHeroCanFightMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroCanFightMessage.PBRequest> { }
    public sealed class PBHeroCanFightMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroCanFightMessage.PBResponse> { }
}
