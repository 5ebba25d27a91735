/*
 * Summarizes an alliance: name, leader, sign, counts, icon, a long key, war ids, rank, score,
 * vitality and a war status number. Tags 1-13 follow alphabetical name order.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAllianceSimple
    {
        [ProtoMember(1)] public string allianceName { get; set; }
        [ProtoMember(2)] public int count { get; set; }
        [ProtoMember(3)] public int currentWarId { get; set; }
        [ProtoMember(4)] public int icon { get; set; }
        [ProtoMember(5)] public long key { get; set; }
        [ProtoMember(6)] public int lastWarId { get; set; }
        [ProtoMember(7)] public string leaderName { get; set; }
        [ProtoMember(8)] public int memberCount { get; set; }
        [ProtoMember(9)] public int rank { get; set; }
        [ProtoMember(10)] public int score { get; set; }
        [ProtoMember(11)] public string sign { get; set; }
        [ProtoMember(12)] public int vitality { get; set; }
        /// <summary>
        /// warStatus is a plain int, not the nested AllianceWarStatus enum, so a number outside 0-4
        /// deserializes without complaint and an absent one reads 0.
        /// </summary>
        [ProtoMember(13)] public int warStatus { get; set; }

        /// <summary>
        /// Its five values run from 0 to 4 consecutively, starting with AW_READY.
        /// </summary>
        public enum AllianceWarStatus
        {
            AW_READY = 0,
            AWS_MATCHING = 1,
            AWS_WAITING = 2,
            AWS_FIGHTING = 3,
            AWS_FINISHED = 4
        }
    }

    public sealed class PBViewAllianceSimpleSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceSimple> { }
    public sealed class PBViewAllianceSimpleAllianceWarStatusSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceSimple.AllianceWarStatus> { }
}
