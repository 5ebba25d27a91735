/*
 * Wraps a protobuf-net prepare step for one level. The request sends an int level id, and the
 * response returns a list of playback records with a flag for a special battle. Sealed serializer
 * subclasses cover the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBInstancePrepareMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public int levelId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Uses the same PlaybackData type as the playback lists in the fight call's request
            /// and response.
            /// </summary>
            [ProtoMember(1)] public List<LBE.Data.PlaybackData> playbacks { get; set; } = new List<LBE.Data.PlaybackData>();
            [ProtoMember(2)] public bool specialBattle { get; set; }
        }
    }

    public sealed class PBInstancePrepareMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstancePrepareMessage> { }
    public sealed class PBInstancePrepareMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstancePrepareMessage.PBRequest> { }
    public sealed class PBInstancePrepareMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBInstancePrepareMessage.PBResponse> { }
}
