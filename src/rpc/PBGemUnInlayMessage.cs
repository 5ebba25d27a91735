/*
 * Removes inlaid gems from one piece of equipment, chosen by a 64-bit id, at the listed slots. The
 * reply body is empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBGemUnInlayMessage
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
            /// Only slots are sent here, with no gem ids. Tag 2 is the slot list, whereas tag 2 in
            /// the inlay request is gemId, so the two requests' tags don't line up.
            /// </summary>
            [ProtoMember(2)] public List<int> slot { get; set; } = new List<int>();
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBGemUnInlayMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemUnInlayMessage> { }
    public sealed class PBGemUnInlayMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemUnInlayMessage.PBRequest> { }
    public sealed class PBGemUnInlayMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGemUnInlayMessage.PBResponse> { }
}
