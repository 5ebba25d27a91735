/*
 * Protobuf-net pair of count and userLevel ints, used as the entries of PBBuildingConf.countConf.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBBuildingCountConf
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int userLevel { get; set; }
    }
}
