/*
 * Envelope carrying an icon type number in its request and an empty response body. Any result
 * comes back only through the common response.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBClickRefreshIconMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// Zero is the int default and is not written, so the receiver cannot tell an absent
            /// field from an iconType of 0.
            /// </summary>
            [ProtoMember(1)] public int iconType { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBClickRefreshIconMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBClickRefreshIconMessage> { }
    public sealed class PBClickRefreshIconMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBClickRefreshIconMessage.PBRequest> { }
    public sealed class PBClickRefreshIconMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBClickRefreshIconMessage.PBResponse> { }
}
