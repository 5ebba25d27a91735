/*
 * Protobuf record of one glyph on fields 1 to 12: a list of PBAbilityType entries with a list of
 * base integers, hero ids and level, icon and name ids, power rank, quality, recycle stone, set id
 * and subType.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBGlyphConf
    {
        /// <summary>
        /// attrBases and attrTypes are separate repeated fields; the record does not check that
        /// their lengths match.
        /// </summary>
        [ProtoMember(1)] public List<int> attrBases { get; set; } = new List<int>();
        [ProtoMember(2)] public List<PBAbilityType> attrTypes { get; set; } = new List<PBAbilityType>();
        [ProtoMember(3)] public int gid { get; set; }
        [ProtoMember(4)] public List<int> heroIds { get; set; } = new List<int>();
        [ProtoMember(5)] public int heroLevel { get; set; }
        [ProtoMember(6)] public string icon { get; set; }
        [ProtoMember(7)] public string nameId { get; set; }
        [ProtoMember(8)] public int powerRank { get; set; }
        [ProtoMember(9)] public int quality { get; set; }
        [ProtoMember(10)] public int recycleStone { get; set; }
        /// <summary>
        /// Integer set id; nothing here checks whether a matching set record exists.
        /// </summary>
        [ProtoMember(11)] public int setId { get; set; }
        [ProtoMember(12)] public int subType { get; set; }
    }
}
