/*
 * Wire contract for buying a VIP reward by level. It uses the same four-slot envelope of shared
 * headers and per-call bodies as the other messages here.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBBuyVipRewardMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Encoded as a varint. A negative level would take ten bytes on the wire, because
            /// protobuf sign-extends negative int32 values.
            /// </summary>
            [ProtoMember(1)] public int vipLevel { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBViewReward> reward { get; set; } = new List<view.PBViewReward>();
        }
    }

    /// <summary>
    /// These serializer classes are empty. Whatever they do comes from the generic base, closed
    /// over the envelope, request and response types.
    /// </summary>
    public sealed class PBBuyVipRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBuyVipRewardMessage> { }
    public sealed class PBBuyVipRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBuyVipRewardMessage.PBRequest> { }
    public sealed class PBBuyVipRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBuyVipRewardMessage.PBResponse> { }
}
