/*
 * Describes a random event enemy prepare call. Its request has no fields, and its response returns
 * one playback record. The shared headers sit at tags 1 and 3. Three serializer types bind the
 * generic serializer to the envelope and both bodies.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBRandomEventEnemyPrepareMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        /// <summary>
        /// Empty. Only the envelope type and the shared header identify the call.
        /// </summary>
        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Nested playback data. It decodes as null if the sender did not set it.
            /// </summary>
            [ProtoMember(1)] public LBE.Data.PlaybackData playback { get; set; }
        }
    }

    public sealed class PBRandomEventEnemyPrepareMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRandomEventEnemyPrepareMessage> { }
    public sealed class PBRandomEventEnemyPrepareMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRandomEventEnemyPrepareMessage.PBRequest> { }
    public sealed class PBRandomEventEnemyPrepareMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBRandomEventEnemyPrepareMessage.PBResponse> { }
}
