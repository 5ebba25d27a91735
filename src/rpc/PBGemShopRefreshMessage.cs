/*
 * Triggers a gem-shop refresh with no parameters and no call-specific reply, since both nested
 * bodies are empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGemShopRefreshMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Both bodies serialize to zero bytes, so envelope fields 2 and 4 carry only presence: a
        /// null body omits its field, and an instance writes a zero-length field.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGemShopRefreshMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemShopRefreshMessage> { }
    public sealed class PBGemShopRefreshMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemShopRefreshMessage.PBRequest> { }
    public sealed class PBGemShopRefreshMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemShopRefreshMessage.PBResponse> { }
}
