/*
 * Empty contract; writes no fields and ignores any it reads.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewAllianceInstanceDrop
    {
    }

    public sealed class PBViewAllianceInstanceDropSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewAllianceInstanceDrop> { }
}
