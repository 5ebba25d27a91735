using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBTechLevelConf
    {
        [ProtoMember(1)] public view.__U techVal { get; set; }
    }
}
