/*
 * Carries a tracker log call made of an account id and a tracker string, with an empty response
 * body. It uses the same four-tag envelope as the other calls. The three serializer types bind the
 * generic serializer to the envelope and its bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBLogTracker1Message
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long accountId { get; set; }
            /// <summary>
            /// A null string is skipped on write, so the receiver sees null rather than an empty
            /// string.
            /// </summary>
            [ProtoMember(2)] public string tracker { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBLogTracker1MessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBLogTracker1Message> { }
    public sealed class PBLogTracker1MessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBLogTracker1Message.PBRequest> { }
    public sealed class PBLogTracker1MessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBLogTracker1Message.PBResponse> { }
}
