/*
 * Protobuf envelope for the instance drop application detail call. The request body holds one int
 * at tag 1, and the reply holds a list of 64-bit ids.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceDropAppDetail
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Decodes as 0 when absent.
            /// </summary>
            [ProtoMember(1)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Never null after construction. An empty list encodes nothing and decodes back as
            /// empty, and repeated ids are kept as sent.
            /// </summary>
            [ProtoMember(1)] public List<long> uid { get; set; } = new List<long>();
        }
    }

    public sealed class PBAllianceInstanceDropAppDetailSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceDropAppDetail> { }
    public sealed class PBAllianceInstanceDropAppDetailPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceDropAppDetail.PBRequest> { }
    public sealed class PBAllianceInstanceDropAppDetailPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceDropAppDetail.PBResponse> { }
}
