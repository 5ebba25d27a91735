using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBInitConfig
    {
        [ProtoMember(1)] public int population { get; set; }
    }
}
