using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceRefreshMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// The list starts empty rather than null, so a reply with no entries can be iterated
            /// without a null check. Decoded items are appended to this existing instance.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewAllianceSimple> allianceData { get; set; } = new List<view.PBViewAllianceSimple>();
        }
    }

    public sealed class PBAllianceRefreshMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceRefreshMessage> { }
    public sealed class PBAllianceRefreshMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceRefreshMessage.PBRequest> { }
    public sealed class PBAllianceRefreshMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceRefreshMessage.PBResponse> { }
}
