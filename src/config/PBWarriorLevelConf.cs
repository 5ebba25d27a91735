/*
 * Per-level warrior stats and skills under tags 1 to 8. skill0 and skill0Lv are single ints, while
 * further skill ids sit in the skills list, which starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBWarriorLevelConf
    {
        [ProtoMember(1)] public int ap { get; set; }
        [ProtoMember(2)] public int attack { get; set; }
        [ProtoMember(3)] public int hp { get; set; }
        [ProtoMember(4)] public int magicArmor { get; set; }
        [ProtoMember(5)] public int physicalArmor { get; set; }
        [ProtoMember(6)] public int skill0 { get; set; }
        [ProtoMember(7)] public int skill0Lv { get; set; }
        [ProtoMember(8)] public List<int> skills { get; set; } = new List<int>();
    }
}
