/*
 * Both request and response bodies have no fields, so only the common headers carry data. The
 * envelope keeps tags 1 to 4, with empty sealed serializer subclasses.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBSyncStaminaMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Kept even with no fields so the envelope has the same four members as the other message
        /// contracts.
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

    public sealed class PBSyncStaminaMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSyncStaminaMessage> { }
    public sealed class PBSyncStaminaMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSyncStaminaMessage.PBRequest> { }
    public sealed class PBSyncStaminaMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBSyncStaminaMessage.PBResponse> { }
}
