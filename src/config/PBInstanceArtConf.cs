using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBInstanceArtConf
    {
    }
}
