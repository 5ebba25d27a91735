using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewArenaPVP
    {
    }

    public sealed class PBViewArenaPVPSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewArenaPVP> { }
}
