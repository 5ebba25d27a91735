/*
 * Wraps one call in a protobuf-net envelope. The shared header types fill tags 1 and 3, and the
 * call-specific nested PBRequest and PBResponse fill tags 2 and 4. The request sends a
 * fightingIndex, an instanceId, a levelId and the isLockInstance flag. The response returns a
 * fightingIndex together with playback data. Each sealed serializer class at the bottom binds the
 * generic serializer base to the envelope or to one nested type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBAllianceInstancePrepare
    {
        /// <summary>
        /// Fields are matched on the wire by these tag numbers, not by property names, so
        /// renumbering a member breaks exchange with peers built against the old numbers.
        /// </summary>
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public long fightingIndex { get; set; }
            [ProtoMember(2)] public int instanceId { get; set; }
            /// <summary>
            /// The flag is dropped when it is false, and a reader that receives nothing gets false.
            /// </summary>
            [ProtoMember(3)] public bool isLockInstance { get; set; }
            [ProtoMember(4)] public int levelId { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
            [ProtoMember(1)] public long fightingIndex { get; set; }
            [ProtoMember(2)] public LBE.Data.PlaybackData playback { get; set; }
        }
    }

    public sealed class PBAllianceInstancePrepareSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstancePrepare> { }
    public sealed class PBAllianceInstancePreparePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstancePrepare.PBRequest> { }
    public sealed class PBAllianceInstancePreparePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBAllianceInstancePrepare.PBResponse> { }
}
