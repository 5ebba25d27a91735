/*
 * Envelope for a cross-arena hero operation. The request carries rune ids, an artifact gid, an
 * attack flag and an operation code, and the response body is empty. The nested enum names an
 * operation, but the request types operation as a plain int.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCrossArenaHeroOperationMessage
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        public enum PBArenaHeroOperation
        {
            /// <summary>
            /// As the sole member its value is 0. Because 0 is the int default, an operation set to
            /// it is not written, yet it still decodes as 0.
            /// </summary>
            ARENA_HERO_SET,
        }

        [ProtoContract]
        public class PBRequest
        {
            [ProtoMember(1)] public List<int> actRune { get; set; } = new List<int>();
            [ProtoMember(2)] public int artifactGid { get; set; }
            /// <summary>
            /// False is omitted on the wire, so an unset flag and false look the same to the
            /// receiver.
            /// </summary>
            [ProtoMember(3)] public bool isAttack { get; set; }
            [ProtoMember(4)] public int operation { get; set; }
        }

        [ProtoContract]
        public class PBResponse
        {
        }
    }

    public sealed class PBCrossArenaHeroOperationMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaHeroOperationMessage> { }
    public sealed class PBCrossArenaHeroOperationMessagePBArenaHeroOperationSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaHeroOperationMessage.PBArenaHeroOperation> { }
    public sealed class PBCrossArenaHeroOperationMessagePBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaHeroOperationMessage.PBRequest> { }
    public sealed class PBCrossArenaHeroOperationMessagePBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCrossArenaHeroOperationMessage.PBResponse> { }
}
