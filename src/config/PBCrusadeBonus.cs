/*
 * Protobuf record of one crusade bonus on fields 1 to 8: string ids for name, description and
 * icon, plus integer gid, lastTime, quality, spellId and spellLevel.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBCrusadeBonus
    {
        [ProtoMember(1)] public string descriptionId { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public string icon { get; set; }
        [ProtoMember(4)] public int lastTime { get; set; }
        [ProtoMember(5)] public string nameId { get; set; }
        [ProtoMember(6)] public int quality { get; set; }
        [ProtoMember(7)] public int spellId { get; set; }
        [ProtoMember(8)] public int spellLevel { get; set; }
    }
}
