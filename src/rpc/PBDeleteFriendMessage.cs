/*
 * Protobuf-net contract for deleting a friend. The request carries the friend's 64-bit id and the
 * response is empty. Envelope fields 1 to 4 hold the common and specific request and response, and
 * each of the three types has a sealed serializer class.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBDeleteFriendMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A long, so ids beyond the int range pass through intact.
            /// </summary>
            [ProtoMember(1)] public long friendId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBDeleteFriendMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBDeleteFriendMessage> { }
    public sealed class PBDeleteFriendMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBDeleteFriendMessage.PBRequest> { }
    public sealed class PBDeleteFriendMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBDeleteFriendMessage.PBResponse> { }
}
