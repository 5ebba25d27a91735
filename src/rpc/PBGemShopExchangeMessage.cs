/*
 * Exchanges one gem-shop entry, chosen by an int gid, using the shared four-part envelope and an
 * empty response body.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGemShopExchangeMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A gid of 0 is left off the wire, so a peer sees the same bytes as for an unset gid.
            /// </summary>
            [ProtoMember(1)] public int gid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    /// <summary>
    /// Each serializer class is sealed and adds no members. It only fixes the base's generic
    /// argument for one contract type.
    /// </summary>
    public sealed class PBGemShopExchangeMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemShopExchangeMessage> { }
    public sealed class PBGemShopExchangeMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemShopExchangeMessage.PBRequest> { }
    public sealed class PBGemShopExchangeMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemShopExchangeMessage.PBResponse> { }
}
