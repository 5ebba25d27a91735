/*
 * Empty protobuf message contract with no fields, and its named serializer subclass.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewSoldierLevel
    {
    }

    public sealed class PBViewSoldierLevelSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewSoldierLevel> { }
}
