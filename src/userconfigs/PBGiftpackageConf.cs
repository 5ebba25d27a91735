/*
 * Empty protobuf-net contract with a serializer; serializing it produces no bytes.
 */
using ProtoBuf;

namespace userconfigs
{
    [ProtoContract]
    public class PBGiftpackageConf
    {
    }

    public sealed class PBGiftpackageConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBGiftpackageConf> { }
}
