/*
 * Describes a raid instance prepare call. The request sends a difficulty and a type, and the
 * response returns one playback record. Both bodies sit at tags 2 and 4 of the shared envelope.
 * Three serializer types bind the generic serializer to the envelope and its bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRaidInstancePrepareMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int difficulty { get; set; }
            [ProtoMember(2)] public int type { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// The playback record comes back as a nested message. It decodes as null when the
            /// sender leaves it unset.
            /// </summary>
            [ProtoMember(1)] public LBE.Data.PlaybackData playback { get; set; }
        }
    }

    public sealed class PBRaidInstancePrepareMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRaidInstancePrepareMessage> { }
    public sealed class PBRaidInstancePrepareMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRaidInstancePrepareMessage.PBRequest> { }
    public sealed class PBRaidInstancePrepareMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRaidInstancePrepareMessage.PBResponse> { }
}
