/*
 * Carries a fragment count with its gid and an int id as a three-field protobuf-net contract, with
 * its serializer type.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewEquipFragment
    {
        [ProtoMember(1)] public int count { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public int id { get; set; }
    }

    public sealed class PBViewEquipFragmentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewEquipFragment> { }
}
