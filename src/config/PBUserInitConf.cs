using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBUserInitConf
    {
    }
}
