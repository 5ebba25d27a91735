/*
 * Protobuf-net record with a single level int; at level 0 it encodes to no bytes.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBCastleWallConf
    {
        [ProtoMember(1)] public int level { get; set; }
    }
}
