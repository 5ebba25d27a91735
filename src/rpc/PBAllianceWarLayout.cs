using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceWarLayout
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A null layout is omitted on the wire and arrives as null.
            /// </summary>
            [ProtoMember(1)] public view.PBViewLayout layout { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceWarLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarLayout> { }
    public sealed class PBAllianceWarLayoutPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarLayout.PBRequest> { }
    public sealed class PBAllianceWarLayoutPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceWarLayout.PBResponse> { }
}
