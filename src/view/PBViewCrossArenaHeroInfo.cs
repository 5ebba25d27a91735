/*
 * Holds one repeated int field, heroData, which starts empty; the code gives its entries no
 * further structure.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCrossArenaHeroInfo
    {
        [ProtoMember(1)] public List<int> heroData { get; set; } = new List<int>();
    }

    public sealed class PBViewCrossArenaHeroInfoSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrossArenaHeroInfo> { }
}
