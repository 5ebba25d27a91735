/*
 * Protobuf record mapping an integer gid to a string icon id.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBIconConf
    {
        [ProtoMember(1)] public int gid { get; set; }
        [ProtoMember(2)] public string iconId { get; set; }
    }
}
