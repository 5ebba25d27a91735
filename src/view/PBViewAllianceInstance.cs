/*
 * Carries one alliance instance level: boss type numbers, the fighting user, instance and level
 * ids, progress and a state number, each a tagged protobuf-net member.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAllianceInstance
    {
        [ProtoMember(1)] public List<int> bossType { get; set; } = new List<int>();
        [ProtoMember(2)] public PBViewUserSimple fightUser { get; set; }
        [ProtoMember(3)] public int instanceId { get; set; }
        [ProtoMember(4)] public int levelId { get; set; }
        [ProtoMember(5)] public int progress { get; set; }
        /// <summary>
        /// state is a plain int; when absent it reads as 0, the same number as the nested FRESH
        /// value.
        /// </summary>
        [ProtoMember(6)] public int state { get; set; }

        public enum PBAllianceInstanceStatus
        {
            FRESH = 0
        }
    }

    public sealed class PBViewAllianceInstanceSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceInstance> { }
    public sealed class PBViewAllianceInstancePBAllianceInstanceStatusSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceInstance.PBAllianceInstanceStatus> { }
}
