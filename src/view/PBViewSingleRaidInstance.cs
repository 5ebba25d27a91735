using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewSingleRaidInstance
    {
    }

    public sealed class PBViewSingleRaidInstanceSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewSingleRaidInstance> { }
}
