/*
 * Inlays gems into one piece of equipment. The request names the equipment and lists gem ids and
 * slot numbers, and the reply body has no fields.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGemInlayMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long equipId { get; set; }
            /// <summary>
            /// gemId holds 64-bit ids while slot holds ints, and the two travel as separate fields
            /// with no length match enforced here. For gemId [10, 11] with slot [0, 1], slot 0 is
            /// still written, because list elements are not dropped the way default scalars are.
            /// </summary>
            [ProtoMember(2)] public List<long> gemId { get; set; } = new List<long>();
            [ProtoMember(3)] public List<int> slot { get; set; } = new List<int>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGemInlayMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemInlayMessage> { }
    public sealed class PBGemInlayMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemInlayMessage.PBRequest> { }
    public sealed class PBGemInlayMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemInlayMessage.PBResponse> { }
}
