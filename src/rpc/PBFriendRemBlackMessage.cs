/*
 * Removes a friend from the black list by a 64-bit id and gets an empty body back. Its layout
 * matches the add-black contract, so tag 1 of the request holds the friend id in both.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBFriendRemBlackMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        /// <summary>
        /// The response body is empty. A reply that leaves it null omits field 4, while one that
        /// sets it writes a zero-length field 4.
        /// </summary>
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long friendId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBFriendRemBlackMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFriendRemBlackMessage> { }
    public sealed class PBFriendRemBlackMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFriendRemBlackMessage.PBRequest> { }
    public sealed class PBFriendRemBlackMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBFriendRemBlackMessage.PBResponse> { }
}
