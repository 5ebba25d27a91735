using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceSearchNameMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A null name is not written at all, so the receiver also sees null. An empty string
            /// is sent as a zero-length field.
            /// </summary>
            [ProtoMember(1)] public string name { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// This is a single object, not a list, and it stays null when the reply carries no
            /// alliance.
            /// </summary>
            [ProtoMember(1)] public view.PBViewAllianceSimple alliance { get; set; }
        }
    }

    public sealed class PBAllianceSearchNameMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceSearchNameMessage> { }
    public sealed class PBAllianceSearchNameMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceSearchNameMessage.PBRequest> { }
    public sealed class PBAllianceSearchNameMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceSearchNameMessage.PBResponse> { }
}
