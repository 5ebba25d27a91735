using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBInstanceArtConf
    {
        [ProtoMember(1)] public view.__U fogColors { get; set; }
        [ProtoMember(2)] public float fogEnd { get; set; }
        [ProtoMember(3)] public float fogStart { get; set; }
        [ProtoMember(4)] public int id { get; set; }
        [ProtoMember(5)] public string scene { get; set; }
        [ProtoMember(6)] public int sceneColor { get; set; }
        [ProtoMember(7)] public view.__U sceneLights { get; set; }
    }
}
