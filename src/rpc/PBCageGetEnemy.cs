/*
 * Fetches the cage enemy list. An empty request body goes out, and the reply returns simple user
 * views under the common envelope.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBCageGetEnemy
    {
        [ProtoMember(1)] public PBCommonRequest commonRequest { get; set; }
        [ProtoMember(2)] public PBRequest request { get; set; }
        [ProtoMember(3)] public PBCommonResponse commonResponse { get; set; }
        [ProtoMember(4)] public PBResponse response { get; set; }

        [ProtoContract]
        public class PBRequest
        {
        }

        [ProtoContract]
        public class PBResponse
        {
            /// <summary>
            /// Repeated field 1. The list starts empty, so a reply without enemies still
            /// deserializes to a usable list, and entries keep the order they arrived in.
            /// </summary>
            [ProtoMember(1)] public List<view.PBViewUserSimple> enemy { get; set; } = new List<view.PBViewUserSimple>();
        }
    }

    public sealed class PBCageGetEnemySerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageGetEnemy> { }
    public sealed class PBCageGetEnemyPBRequestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageGetEnemy.PBRequest> { }
    public sealed class PBCageGetEnemyPBResponseSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBCageGetEnemy.PBResponse> { }
}
