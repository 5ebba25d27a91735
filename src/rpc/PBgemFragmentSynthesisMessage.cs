/*
 * Synthesises from gem fragments. The request sends one int gid under tag 1, the response is
 * empty, and the envelope and three empty sealed serializer subclasses follow the shared layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBgemFragmentSynthesisMessage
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

    /// <summary>
    /// Each subclass closes the generic ProtoMessageSerializer over one type and adds no members of
    /// its own.
    /// </summary>
    public sealed class PBgemFragmentSynthesisMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBgemFragmentSynthesisMessage> { }
    public sealed class PBgemFragmentSynthesisMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBgemFragmentSynthesisMessage.PBRequest> { }
    public sealed class PBgemFragmentSynthesisMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBgemFragmentSynthesisMessage.PBResponse> { }
}
