/*
 * Describes one alliance member as tagged protobuf-net members: flags, counters, id, name, level,
 * rank and title numbers, plus two repeated instance lists.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAllianceMember
    {
        [ProtoMember(1)] public bool active { get; set; }
        [ProtoMember(2)] public int allianceCoin { get; set; }
        [ProtoMember(3)] public int icon { get; set; }
        [ProtoMember(4)] public long id { get; set; }
        /// <summary>
        /// instanceCount (long) and instanceId (int) are independent repeated fields; nothing in
        /// this class keeps their lengths or order in step.
        /// </summary>
        [ProtoMember(5)] public List<long> instanceCount { get; set; } = new List<long>();
        [ProtoMember(6)] public List<int> instanceId { get; set; } = new List<int>();
        [ProtoMember(7)] public bool isSlave { get; set; }
        [ProtoMember(8)] public int level { get; set; }
        [ProtoMember(9)] public string name { get; set; }
        [ProtoMember(10)] public int powerRank { get; set; }
        [ProtoMember(11)] public int title { get; set; }
        [ProtoMember(12)] public int vitality { get; set; }
    }

    public sealed class PBViewAllianceMemberSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceMember> { }
}
