/*
 * Wraps a mystery auto refresh call. Its request carries a single long uid, and its response body
 * is empty. The shared header fields sit at tags 1 and 3. The serializer types bind the generic
 * serializer to the envelope and its bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBMysteryAutoRefreshMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// A uid of 0 is the default and is not written, so 0 and an absent uid decode the
            /// same.
            /// </summary>
            [ProtoMember(1)] public long uid { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBMysteryAutoRefreshMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysteryAutoRefreshMessage> { }
    public sealed class PBMysteryAutoRefreshMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysteryAutoRefreshMessage.PBRequest> { }
    public sealed class PBMysteryAutoRefreshMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMysteryAutoRefreshMessage.PBResponse> { }
}
