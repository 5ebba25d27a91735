/*
 * Protobuf record of one piece of equipment on fields 1 to 17. It carries two lists of
 * PBEquipAttributeConf entries, integer lists of hero types and materials, ids and text, costs,
 * power-rank figures, and the gid reached by powerUpEquipGid.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBEquipConf
    {
        /// <summary>
        /// Base attribute list on field 1, kept apart from powerupAttrList on field 14 even though
        /// both use the same entry type.
        /// </summary>
        [ProtoMember(1)] public List<PBEquipAttributeConf> attrList { get; set; } = new List<PBEquipAttributeConf>();
        [ProtoMember(2)] public int decomposeCost { get; set; }
        [ProtoMember(3)] public int distinctionLevel { get; set; }
        [ProtoMember(4)] public int gemSlot { get; set; }
        [ProtoMember(5)] public int getType { get; set; }
        [ProtoMember(6)] public int gid { get; set; }
        [ProtoMember(7)] public List<int> heroTypeList { get; set; } = new List<int>();
        [ProtoMember(8)] public string icon { get; set; }
        [ProtoMember(9)] public string information { get; set; }
        [ProtoMember(10)] public List<int> materialList { get; set; } = new List<int>();
        [ProtoMember(11)] public string nameId { get; set; }
        [ProtoMember(12)] public int powerRankBase { get; set; }
        [ProtoMember(13)] public int powerRankIncrease { get; set; }
        [ProtoMember(14)] public List<PBEquipAttributeConf> powerupAttrList { get; set; } = new List<PBEquipAttributeConf>();
        /// <summary>
        /// Integer gid of another entry; nothing in this record checks that the gid exists.
        /// </summary>
        [ProtoMember(15)] public int powerUpEquipGid { get; set; }
        [ProtoMember(16)] public int quality { get; set; }
        /// <summary>
        /// Stored as a plain int, not as the nested enum below, so values outside the enum still
        /// deserialize.
        /// </summary>
        [ProtoMember(17)] public int type { get; set; }

        /// <summary>
        /// Its only member is 0, the same value an absent type field reads as.
        /// </summary>
        public enum PBConfEquipType
        {
            PBCONF_EQUIP_TYPE_ARMOR = 0
        }
    }
}
