/*
 * Declares an empty contract with its serializer type; it carries no fields.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewHost
    {
    }

    public sealed class PBViewHostSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewHost> { }
}
