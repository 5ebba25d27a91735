/*
 * Protobuf-net pair of level and popCount ints, used as the entries of
 * PBBuildingConf.poplationConf.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBBuildingPopulationConf
    {
        [ProtoMember(1)] public int level { get; set; }
        [ProtoMember(2)] public int popCount { get; set; }
    }
}
