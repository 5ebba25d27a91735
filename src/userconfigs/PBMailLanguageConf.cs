/*
 * Empty protobuf-net contract; any fields in incoming data are skipped on read.
 */
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBMailLanguageConf
    {
    }

    public sealed class PBMailLanguageConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMailLanguageConf> { }
}
