/*
 * Wire contract for setting a cage layout for a friend. The request pairs a friend id with a
 * layout message, and the reply body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageFriendLayout
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long friendId { get; set; }
            /// <summary>
            /// Sent as the length-delimited field 2 inside the request. A null layout is omitted,
            /// not sent as an empty message.
            /// </summary>
            [ProtoMember(2)] public view.PBViewLayout layout { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCageFriendLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageFriendLayout> { }
    public sealed class PBCageFriendLayoutPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageFriendLayout.PBRequest> { }
    public sealed class PBCageFriendLayoutPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageFriendLayout.PBResponse> { }
}
