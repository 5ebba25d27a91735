/*
 * Asks for a gem synthesis identified by one int gid and returns no call-specific data. Its
 * request has the same shape as the gem-shop exchange request, but the two are distinct types with
 * their own serializers, so one can't stand in for the other in typed code.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGemSynthesisMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGemSynthesisMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemSynthesisMessage> { }
    public sealed class PBGemSynthesisMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemSynthesisMessage.PBRequest> { }
    public sealed class PBGemSynthesisMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemSynthesisMessage.PBResponse> { }
}
