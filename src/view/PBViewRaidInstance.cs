/*
 * Wraps a list of single raid instance records, created empty so that a message without entries
 * reads back as an empty list.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewRaidInstance
    {
        [ProtoMember(1)] public List<PBViewSingleRaidInstance> instances { get; set; } = new List<PBViewSingleRaidInstance>();
    }

    public sealed class PBViewRaidInstanceSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewRaidInstance> { }
}
