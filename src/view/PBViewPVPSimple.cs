/*
 * Declares an empty contract with its serializer; it holds no fields.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewPVPSimple
    {
    }

    public sealed class PBViewPVPSimpleSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewPVPSimple> { }
}
