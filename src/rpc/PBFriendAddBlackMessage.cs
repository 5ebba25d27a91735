/*
 * Adds a friend to the black list in one call, identified by a 64-bit friend id, and returns an
 * empty response body. Its layout matches the remove-black contract field for field, so the two
 * differ only in type and serializer names.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBFriendAddBlackMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The id is sent as a varint, so 300 takes two bytes (0xAC 0x02) after the one-byte
            /// key 0x08.
            /// </summary>
            [ProtoMember(1)] public long friendId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBFriendAddBlackMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFriendAddBlackMessage> { }
    public sealed class PBFriendAddBlackMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFriendAddBlackMessage.PBRequest> { }
    public sealed class PBFriendAddBlackMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFriendAddBlackMessage.PBResponse> { }
}
