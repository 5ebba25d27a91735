/*
 * Protobuf message holding one repeated int field; the list starts empty, so readers never see
 * null.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewStarChest
    {
        [ProtoMember(1)] public List<int> history { get; set; } = new List<int>();
    }

    public sealed class PBViewStarChestSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewStarChest> { }
}
