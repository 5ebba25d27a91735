/*
 * Protobuf-net config record for an alliance instance's base data: an id, a name key, an int reset
 * cost and an int reward list that starts empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBAllianceInstanceBaseConf
    {
        [ProtoMember(1)] public int instanceId { get; set; }
        [ProtoMember(2)] public string nameId { get; set; }
        [ProtoMember(3)] public int resetCost { get; set; }
        [ProtoMember(4)] public List<int> rewards { get; set; } = new List<int>();
    }
}
