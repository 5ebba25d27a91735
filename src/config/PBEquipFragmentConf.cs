/*
 * Protobuf record of an equipment fragment: its own gid, the equipGid it belongs to, text ids and
 * the synthesisCount integer.
 */
using ProtoBuf;

namespace config
{
    [ProtoContract]
    public class PBEquipFragmentConf
    {
        [ProtoMember(1)] public int equipGid { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public string info { get; set; }
        [ProtoMember(4)] public string nameId { get; set; }
        [ProtoMember(5)] public int synthesisCount { get; set; }
    }
}
