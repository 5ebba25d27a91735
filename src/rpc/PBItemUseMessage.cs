/*
 * Carries an item use call. The request names the item, a count and a target, and the response
 * returns a list of generated rewards. As in the other envelopes, tags 1 and 3 hold the shared
 * headers and tags 2 and 4 hold this call's bodies. The serializer types bind the generic
 * serializer to each type here.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBItemUseMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int count { get; set; }
            [ProtoMember(2)] public long targetId { get; set; }
            [ProtoMember(3)] public long userItemId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Starts as an empty list, so it is never null after construction. On read,
            /// protobuf-net appends each decoded reward to it. An empty list writes nothing and
            /// reads back as empty.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewReward> generateRewards { get; set; } = new List<view.PBViewReward>();
        }
    }

    public sealed class PBItemUseMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBItemUseMessage> { }
    public sealed class PBItemUseMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBItemUseMessage.PBRequest> { }
    public sealed class PBItemUseMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBItemUseMessage.PBResponse> { }
}
