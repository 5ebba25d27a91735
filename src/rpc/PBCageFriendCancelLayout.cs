/*
 * Defines the call that cancels a layout placed for a friend. The request identifies it by a
 * single id, and the reply carries a list of help layouts inside the usual envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageFriendCancelLayout
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// id is a long varint. Its default of 0 is not written, so a receiver sees the same
            /// value whether it was set to 0 or never set.
            /// </summary>
            [ProtoMember(1)] public long id { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public List<view.PBViewHelpLayout> helpLayout { get; set; } = new List<view.PBViewHelpLayout>();
        }
    }

    public sealed class PBCageFriendCancelLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageFriendCancelLayout> { }
    public sealed class PBCageFriendCancelLayoutPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageFriendCancelLayout.PBRequest> { }
    public sealed class PBCageFriendCancelLayoutPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageFriendCancelLayout.PBResponse> { }
}
