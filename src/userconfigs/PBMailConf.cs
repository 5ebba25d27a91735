/*
 * Empty contract: serializes to nothing, and fields read from input are discarded.
 */
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBMailConf
    {
    }

    public sealed class PBMailConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMailConf> { }
}
