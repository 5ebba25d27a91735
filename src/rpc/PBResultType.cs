/*
 * Result codes take the values 0, 1 and 2 in declaration order, with an empty serializer subclass.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace rpc
{
    public enum PBResultType
    {
        RESULT_SUCCESS,
        LOSE,
        WIN,
    }

    public sealed class PBResultTypeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBResultType> { }
}
