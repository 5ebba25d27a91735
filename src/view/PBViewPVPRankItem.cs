/*
 * Describes one ranking entry by icon, long id, level, name, rank and score; unlike the CrossPVP
 * entry, its id sits at tag 2 and it adds a score.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewPVPRankItem
    {
        [ProtoMember(1)] public int icon { get; set; }
        [ProtoMember(2)] public long id { get; set; }
        [ProtoMember(3)] public int level { get; set; }
        [ProtoMember(4)] public string name { get; set; }
        [ProtoMember(5)] public int rank { get; set; }
        [ProtoMember(6)] public int score { get; set; }
    }

    public sealed class PBViewPVPRankItemSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewPVPRankItem> { }
}
