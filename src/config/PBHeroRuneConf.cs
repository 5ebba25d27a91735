/*
 * Protobuf record of a hero rune: ability types, a gid, hero ids and nested per-quality entries,
 * each with a powerRank and a value list. Description, name and icon are each stored twice: descId
 * and nameId as a string plus an int, and icon as two strings. The string fields descId, icon and
 * nameId carry Specified properties, so protobuf-net writes them only when they are non-null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBHeroRuneConf
    {
        [ProtoMember(1)] public List<PBAbilityType> ability { get; set; } = new List<PBAbilityType>();
        [ProtoMember(2)] public string descId { get; set; }
        /// <summary>
        /// Setting false nulls descId; setting true leaves it unchanged, so it cannot bring back a
        /// cleared value.
        /// </summary>
        public bool descIdSpecified { get { return descId != null; } set { if (!value) descId = null; } }
        /// <summary>
        /// Separate field 3; clearing descId does not touch it, and it reads as 0 when absent.
        /// </summary>
        [ProtoMember(3)] public int descIdInt { get; set; }
        [ProtoMember(4)] public int gid { get; set; }
        [ProtoMember(5)] public List<int> heroId { get; set; } = new List<int>();
        [ProtoMember(6)] public string icon { get; set; }
        /// <summary>
        /// Same pattern as descIdSpecified, applied to icon; iconId on field 7 has no Specified
        /// property.
        /// </summary>
        public bool iconSpecified { get { return icon != null; } set { if (!value) icon = null; } }
        [ProtoMember(7)] public string iconId { get; set; }
        [ProtoMember(8)] public string nameId { get; set; }
        /// <summary>
        /// Same pattern again for nameId; nameIdInt on field 9 stays independent.
        /// </summary>
        public bool nameIdSpecified { get { return nameId != null; } set { if (!value) nameId = null; } }
        [ProtoMember(9)] public int nameIdInt { get; set; }
        /// <summary>
        /// Nested message list; an absent list reads as empty.
        /// </summary>
        [ProtoMember(10)] public List<PBHeroRuneConf.PBRuneQualityConf> qualityConf { get; set; } = new List<PBHeroRuneConf.PBRuneQualityConf>();

        [ProtoContract]
        public class PBRuneQualityConf
        {
            [ProtoMember(1)] public int powerRank { get; set; }
            [ProtoMember(2)] public List<int> values { get; set; } = new List<int>();
        }
    }
}
