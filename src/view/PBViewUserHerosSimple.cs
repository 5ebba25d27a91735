/*
 * Protobuf wrapper holding a repeated list of PBViewHeroSimple entries. The list starts empty
 * rather than null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserHerosSimple
    {
        [ProtoMember(1)] public List<PBViewHeroSimple> heros { get; set; } = new List<PBViewHeroSimple>();
    }

    public sealed class PBViewUserHerosSimpleSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserHerosSimple> { }
}
