using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBBuildingDecoBattleConf
    {
        [ProtoMember(1)] public List<string> abilities { get; set; } = new List<string>();
        [ProtoMember(2)] public List<int> abilityValues { get; set; } = new List<int>();
        [ProtoMember(3)] public view.__U level { get; set; }
        [ProtoMember(4)] public int powerRank { get; set; }
    }
}
