using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceRequestJoinMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A zero id is not written, so the far side cannot tell an id of 0 from an absent one.
            /// </summary>
            [ProtoMember(1)] public long allianceId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceRequestJoinMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceRequestJoinMessage> { }
    public sealed class PBAllianceRequestJoinMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceRequestJoinMessage.PBRequest> { }
    public sealed class PBAllianceRequestJoinMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceRequestJoinMessage.PBResponse> { }
}
