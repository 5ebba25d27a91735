/*
 * Protobuf-net contract for enlarging the friend list. The request sends one int, addFriendNum,
 * and the response is empty. Envelope fields 1 to 4 hold the common and specific request and
 * response, with a sealed serializer class per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBEnlargeFriendMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Zero is the default and is not written, so a request of 0 arrives as an unset field.
            /// </summary>
            [ProtoMember(1)] public int addFriendNum { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBEnlargeFriendMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeFriendMessage> { }
    public sealed class PBEnlargeFriendMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeFriendMessage.PBRequest> { }
    public sealed class PBEnlargeFriendMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBEnlargeFriendMessage.PBResponse> { }
}
