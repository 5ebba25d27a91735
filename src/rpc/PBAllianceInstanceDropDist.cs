/*
 * Protobuf envelope for distributing an instance drop. The request body names a reward by int and
 * a user by 64-bit id, and the reply body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceDropDist
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int rewardGid { get; set; }
            /// <summary>
            /// Sits at tag 2 after rewardGid at tag 1; both must keep their numbers. An unset
            /// userId decodes as 0.
            /// </summary>
            [ProtoMember(2)] public long userId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceInstanceDropDistSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceDropDist> { }
    public sealed class PBAllianceInstanceDropDistPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceDropDist.PBRequest> { }
    public sealed class PBAllianceInstanceDropDistPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceDropDist.PBResponse> { }
}
