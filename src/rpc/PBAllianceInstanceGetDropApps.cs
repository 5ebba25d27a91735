/*
 * Protobuf envelope for getting the drop applications of an instance. The request names one
 * instance by int, and the reply returns two int lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstanceGetDropApps
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int instanceId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// rewardCount and rewardGid are separate repeated fields, and nothing here keeps their
            /// lengths equal. Code that pairs them by index, such as rewardCount[2] with
            /// rewardGid[2], checks both lengths first.
            /// </summary>
            [ProtoMember(1)] public List<int> rewardCount { get; set; } = new List<int>();
            [ProtoMember(2)] public List<int> rewardGid { get; set; } = new List<int>();
        }
    }

    public sealed class PBAllianceInstanceGetDropAppsSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetDropApps> { }
    public sealed class PBAllianceInstanceGetDropAppsPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetDropApps.PBRequest> { }
    public sealed class PBAllianceInstanceGetDropAppsPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstanceGetDropApps.PBResponse> { }
}
