/*
 * Protobuf contract for one run: owner and friend players, path, quality, remaining and total
 * time, reward values, a trip id and a list of loot events. Each nested loot event records an
 * attacker, an id, looted item values, a remainTime and a win flag.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    [ProtoContract]
    public class PBChickenSingleRunning
    {
        /// <summary>
        /// Starts empty, so a run with no events decodes with events.Count equal to 0 rather than a
        /// null list.
        /// </summary>
        [ProtoMember(1)] public List<PBChickenSingleRunning.PBLootEvent> events { get; set; } = new List<PBChickenSingleRunning.PBLootEvent>();
        [ProtoMember(2)] public PBPlayer friend { get; set; }
        [ProtoMember(3)] public PBPlayer owner { get; set; }
        [ProtoMember(4)] public int path { get; set; }
        [ProtoMember(5)] public int quality { get; set; }
        [ProtoMember(6)] public int remainTime { get; set; }
        [ProtoMember(7)] public List<int> rewardInfo { get; set; } = new List<int>();
        [ProtoMember(8)] public int totalTime { get; set; }
        [ProtoMember(9)] public long tripId { get; set; }

        [ProtoContract]
        public class PBLootEvent
        {
            [ProtoMember(1)] public PBPlayer attacker { get; set; }
            [ProtoMember(2)] public long id { get; set; }
            [ProtoMember(3)] public List<int> lootItems { get; set; } = new List<int>();
            [ProtoMember(4)] public int remainTime { get; set; }
            /// <summary>
            /// False is the default and is not written, so a lost event and an unset flag decode
            /// alike.
            /// </summary>
            [ProtoMember(5)] public bool win { get; set; }
        }
    }

    public sealed class PBChickenSingleRunningSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenSingleRunning> { }
    public sealed class PBChickenSingleRunningPBLootEventSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBChickenSingleRunning.PBLootEvent> { }
}
