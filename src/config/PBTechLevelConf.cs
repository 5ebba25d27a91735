/*
 * Single-value protobuf record holding the techVal for one tech level.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBTechLevelConf
    {
        [ProtoMember(1)] public int techVal { get; set; }
    }
}
