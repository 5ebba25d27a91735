using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBTaskConditionConf
    {
        [ProtoMember(1)] public List<int> condition { get; set; } = new List<int>();
        [ProtoMember(2)] public int condition2 { get; set; }
        [ProtoMember(3)] public int targetCount { get; set; }
    }
}
