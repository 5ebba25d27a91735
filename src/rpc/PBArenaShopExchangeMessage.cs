using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBArenaShopExchangeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A gid of 0 is omitted when written and reads back as 0 on the far side.
            /// </summary>
            [ProtoMember(1)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBArenaShopExchangeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaShopExchangeMessage> { }
    public sealed class PBArenaShopExchangeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaShopExchangeMessage.PBRequest> { }
    public sealed class PBArenaShopExchangeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBArenaShopExchangeMessage.PBResponse> { }
}
