using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewRaidInstance
    {
        [ProtoMember(1)] public List<PBViewInstance> instances { get; set; } = new List<PBViewInstance>();
    }

    public sealed class PBViewRaidInstanceSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewRaidInstance> { }
}
