/*
 * Protobuf envelope for applying for an instance drop. It sends one int reward reference and gets
 * back an empty reply body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceDropApply
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The distribute call's body also has an int rewardGid at tag 1. The two contracts are
            /// separate types, so a change to one does not carry over to the other.
            /// </summary>
            [ProtoMember(1)] public int rewardGid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceInstanceDropApplySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceDropApply> { }
    public sealed class PBAllianceInstanceDropApplyPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceDropApply.PBRequest> { }
    public sealed class PBAllianceInstanceDropApplyPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceDropApply.PBResponse> { }
}
