using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceShopExchangeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// gid is a 32-bit int here. A value of 0 is omitted on the wire and reads back as 0.
            /// </summary>
            [ProtoMember(1)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBAllianceShopExchangeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceShopExchangeMessage> { }
    public sealed class PBAllianceShopExchangeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceShopExchangeMessage.PBRequest> { }
    public sealed class PBAllianceShopExchangeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceShopExchangeMessage.PBResponse> { }
}
