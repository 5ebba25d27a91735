/*
 * Gives only a hero's gid, star and upgrade, the three fields it shares with the fuller hero
 * records.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewHeroSimple
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public int star { get; set; }
        [ProtoMember(3)] public int upgrade { get; set; }
    }

    public sealed class PBViewHeroSimpleSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewHeroSimple> { }
}
