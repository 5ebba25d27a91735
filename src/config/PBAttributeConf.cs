/*
 * Protobuf-net config record that maps a gid to an attr string, an icon and a name key; null
 * strings are not written.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBAttributeConf
    {
        [ProtoMember(1)] public string attr { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public string icon { get; set; }
        [ProtoMember(4)] public string nameId { get; set; }
    }
}
