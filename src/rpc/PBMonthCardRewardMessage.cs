/*
 * Defines a month card reward call whose request and response bodies both have no fields. Only the
 * shared headers at tags 1 and 3 can carry data. Three serializer types bind the generic
 * serializer to the envelope and its two bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBMonthCardRewardMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Has no fields, so it encodes to zero bytes of content. Its presence at tag 2 is the only
        /// thing it contributes.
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

    public sealed class PBMonthCardRewardMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMonthCardRewardMessage> { }
    public sealed class PBMonthCardRewardMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMonthCardRewardMessage.PBRequest> { }
    public sealed class PBMonthCardRewardMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMonthCardRewardMessage.PBResponse> { }
}
