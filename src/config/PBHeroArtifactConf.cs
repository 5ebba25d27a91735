/*
 * Protobuf record of one hero artifact on fields 1 to 9: text ids, hero and item ids, three skill
 * ids and a power rank.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBHeroArtifactConf
    {
        /// <summary>
        /// Spelled as it stands; field 1, not the name, identifies it on the wire.
        /// </summary>
        [ProtoMember(1)] public string discriptionId { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public int heroId { get; set; }
        [ProtoMember(4)] public int heroSkillId { get; set; }
        /// <summary>
        /// Three separate skill ids: heroSkillId, itemExtraPassiveSkillId and itemSkillId.
        /// </summary>
        [ProtoMember(5)] public int itemExtraPassiveSkillId { get; set; }
        [ProtoMember(6)] public int itemId { get; set; }
        [ProtoMember(7)] public int itemSkillId { get; set; }
        [ProtoMember(8)] public string nameId { get; set; }
        [ProtoMember(9)] public int powerRank { get; set; }
    }
}
