/*
 * Wire contract for cancelling a cage layout. Both bodies are empty, so the call is identified
 * only by its envelope type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageCancelLayout
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// An empty body still differs from null. A non-null instance is written as a zero-length
        /// field 2, while null leaves field 2 out entirely.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCageCancelLayoutSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageCancelLayout> { }
    public sealed class PBCageCancelLayoutPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageCancelLayout.PBRequest> { }
    public sealed class PBCageCancelLayoutPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageCancelLayout.PBResponse> { }
}
