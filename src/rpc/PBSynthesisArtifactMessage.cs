/*
 * Synthesises an artifact. The request sends one int gid under tag 1, the response is empty, and
 * the envelope and three empty serializer subclasses follow the shared layout.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSynthesisArtifactMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Same single-gid request shape as the equip and gem fragment synthesis calls, of
            /// which only the equip call returns anything.
            /// </summary>
            [ProtoMember(1)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBSynthesisArtifactMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSynthesisArtifactMessage> { }
    public sealed class PBSynthesisArtifactMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSynthesisArtifactMessage.PBRequest> { }
    public sealed class PBSynthesisArtifactMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSynthesisArtifactMessage.PBResponse> { }
}
