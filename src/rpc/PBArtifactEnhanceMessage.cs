using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBArtifactEnhanceMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// artGid is a 32-bit int with no range check here. A zero value is not written to the
            /// wire.
            /// </summary>
            [ProtoMember(1)] public int artGid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBArtifactEnhanceMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArtifactEnhanceMessage> { }
    public sealed class PBArtifactEnhanceMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArtifactEnhanceMessage.PBRequest> { }
    public sealed class PBArtifactEnhanceMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArtifactEnhanceMessage.PBResponse> { }
}
