/*
 * Describes one opponent through a grabProb enum, a heroes summary, an int powerRank, a ranking
 * entry and a simple user view.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewPVPOpponent
    {
        [ProtoMember(1)] public PBViewPVPOpponent.PBGrabProb grabProb { get; set; }
        [ProtoMember(2)] public PBViewUserHerosSimple heros { get; set; }
        [ProtoMember(3)] public int powerRank { get; set; }
        [ProtoMember(4)] public PBViewPVPRankItem pvpRank { get; set; }
        [ProtoMember(5)] public PBViewUserSimple userSimple { get; set; }

        /// <summary>
        /// Low (0) and LOW (1) are separate members; the wire carries only the number, and an unset
        /// grabProb reads as Low, so code matching names must respect case.
        /// </summary>
        public enum PBGrabProb
        {
            Low = 0,
            LOW = 1,
            AVERAGE = 2,
            HIGH = 3,
            VERY_HIGH = 4
        }
    }

    public sealed class PBViewPVPOpponentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewPVPOpponent> { }
    public sealed class PBViewPVPOpponentPBGrabProbSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewPVPOpponent.PBGrabProb> { }
}
