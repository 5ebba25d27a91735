/*
 * Protobuf record that carries only a population value.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBUserInitConf
    {
        [ProtoMember(1)] public int population { get; set; }
    }
}
