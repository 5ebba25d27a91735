/*
 * Describes a hero promotion call. Its request sends two long values, source and target, and its
 * response body is empty. The envelope uses the shared four tags. The three serializer types bind
 * the generic serializer to the envelope and its bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBPromoteHeroMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            /// <summary>
            /// The two values are separate tags, so swapping source and target in code swaps their
            /// meaning on the wire. A value of 0 is omitted on write.
            /// </summary>
            [ProtoMember(1)] public long source { get; set; }
            [ProtoMember(2)] public long target { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBPromoteHeroMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPromoteHeroMessage> { }
    public sealed class PBPromoteHeroMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPromoteHeroMessage.PBRequest> { }
    public sealed class PBPromoteHeroMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBPromoteHeroMessage.PBResponse> { }
}
