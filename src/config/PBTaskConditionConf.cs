using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    /// <summary>
    /// The condition of a task, a daily task or a server-party task.
    /// </summary>
    [ProtoContract]
    public class PBTaskConditionConf
    {
        [ProtoMember(1)] public List<int> condition { get; set; } = new List<int>();
        [ProtoMember(2)] public int condition2 { get; set; }
        [ProtoMember(3)] public int targetCount { get; set; }
    }
}
