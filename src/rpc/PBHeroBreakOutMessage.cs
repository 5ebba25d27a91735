/*
 * Wraps a protobuf-net hero break-out call. Its request carries one 64-bit hero id, and its
 * response body is empty, so tag 3 holds all response-side data. Sealed serializer subclasses
 * cover each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBHeroBreakOutMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A 64-bit hero id, unlike the int gid held by PBHero.
            /// </summary>
            [ProtoMember(1)] public long heroId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBHeroBreakOutMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroBreakOutMessage> { }
    public sealed class PBHeroBreakOutMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroBreakOutMessage.PBRequest> { }
    public sealed class PBHeroBreakOutMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBHeroBreakOutMessage.PBResponse> { }
}
