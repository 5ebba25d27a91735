using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAlliancePromotionMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// protobuf-net leaves out a zero long when writing, so the receiver reads 0 whether 0
            /// was sent or the field was never set.
            /// </summary>
            [ProtoMember(1)] public long targetId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAlliancePromotionMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAlliancePromotionMessage> { }
    public sealed class PBAlliancePromotionMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAlliancePromotionMessage.PBRequest> { }
    public sealed class PBAlliancePromotionMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAlliancePromotionMessage.PBResponse> { }
}
