/*
 * Declares the wire shape of an activity package purchase. The request names an activity and a
 * rule, and the reply lists the rewards granted. The sealed classes only bind the generic
 * serializer to each type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBBuyActivityPackageMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int activityId { get; set; }
            [ProtoMember(2)] public int ruleId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Starts as an empty list, so a reply with no reward entries still yields a non-null
            /// list. protobuf-net appends each decoded entry to it in wire order.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> rewards { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBBuyActivityPackageMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBuyActivityPackageMessage> { }
    public sealed class PBBuyActivityPackageMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBuyActivityPackageMessage.PBRequest> { }
    public sealed class PBBuyActivityPackageMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBuyActivityPackageMessage.PBResponse> { }
}
