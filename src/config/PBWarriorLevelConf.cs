using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBWarriorLevelConf
    {
        [ProtoMember(1)] public view.__U ap { get; set; }
        [ProtoMember(2)] public view.__U attack { get; set; }
        [ProtoMember(3)] public view.__U hp { get; set; }
        [ProtoMember(4)] public view.__U magicArmor { get; set; }
        [ProtoMember(5)] public view.__U physicalArmor { get; set; }
        [ProtoMember(6)] public view.__U skill0 { get; set; }
        [ProtoMember(7)] public view.__U skill0Lv { get; set; }
        [ProtoMember(8)] public List<PBSkillConf> skills { get; set; } = new List<PBSkillConf>();
    }
}
