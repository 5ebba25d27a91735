using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserHerosSimple
    {
    }

    public sealed class PBViewUserHerosSimpleSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserHerosSimple> { }
}
