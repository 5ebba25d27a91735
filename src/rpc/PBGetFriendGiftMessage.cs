/*
 * Collects friend gifts with no request fields and no response fields. Within this type, only the
 * shared envelope fields carry data.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGetFriendGiftMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        /// <summary>
        /// Because the body is empty, field 4 can only tell a reader whether a response instance
        /// was present.
        /// </summary>
        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGetFriendGiftMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetFriendGiftMessage> { }
    public sealed class PBGetFriendGiftMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetFriendGiftMessage.PBRequest> { }
    public sealed class PBGetFriendGiftMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGetFriendGiftMessage.PBResponse> { }
}
