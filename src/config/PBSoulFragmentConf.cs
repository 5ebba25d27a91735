/*
 * Describes one soul fragment entry: display fields, a quality, a bornStar value, recruit settings
 * and an integer list in flopGuideInstance. Every scalar is a plain property, so zero or null
 * means either an explicit zero or an absent field.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBSoulFragmentConf
    {
        /// <summary>
        /// bornStar, quality and the recruit values read as 0 when missing, and nothing in the
        /// message checks their range.
        /// </summary>
        [ProtoMember(1)] public int bornStar { get; set; }
        [ProtoMember(2)] public List<int> flopGuideInstance { get; set; } = new List<int>();
        [ProtoMember(3)] public int getType { get; set; }
        [ProtoMember(4)] public int gid { get; set; }
        [ProtoMember(5)] public string icon { get; set; }
        [ProtoMember(6)] public string nameId { get; set; }
        [ProtoMember(7)] public int quality { get; set; }
        [ProtoMember(8)] public int recruitCost { get; set; }
        [ProtoMember(9)] public int recruitHeroId { get; set; }
        [ProtoMember(10)] public int showType { get; set; }
    }
}
