/*
 * Wraps a bag re-sort call in the shared four-part envelope. It has an int-typed request, an empty
 * response and one empty sealed serializer subclass per type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    /// <summary>
    /// The bag's resort request (action ACT_RESORT_BAG): type 0 sorts by item type, 1 by quality.
    /// </summary>
    [ProtoContract]
    public class PBResortBagMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// This is a plain int with no Specified pair, so a sender that leaves it unset
            /// produces the same bytes as one that chooses 0.
            /// </summary>
            [ProtoMember(1)] public int type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBResortBagMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBResortBagMessage> { }
    public sealed class PBResortBagMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBResortBagMessage.PBRequest> { }
    public sealed class PBResortBagMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBResortBagMessage.PBResponse> { }
}
