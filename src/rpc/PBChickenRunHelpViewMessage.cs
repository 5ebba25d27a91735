/*
 * Envelope whose request and response bodies both have no members. Everything the call exchanges
 * travels in the common request and common response at fields 1 and 3.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenRunHelpViewMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// A null request leaves field 2 out, while a new empty instance writes it with zero
        /// length.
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

    public sealed class PBChickenRunHelpViewMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunHelpViewMessage> { }
    public sealed class PBChickenRunHelpViewMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunHelpViewMessage.PBRequest> { }
    public sealed class PBChickenRunHelpViewMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenRunHelpViewMessage.PBResponse> { }
}
