/*
 * Asks for hero detail with empty request and response bodies inside the shared four-field
 * envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetHeroDetialMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// With empty bodies, fields 2 and 4 signal presence only: a non-null instance is written
        /// as zero-length, and a null one is left out.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGetHeroDetialMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetHeroDetialMessage> { }
    public sealed class PBGetHeroDetialMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetHeroDetialMessage.PBRequest> { }
    public sealed class PBGetHeroDetialMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetHeroDetialMessage.PBResponse> { }
}
