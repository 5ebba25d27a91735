/*
 * Protobuf contract with no members, so any field in a payload for it is skipped on read.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserGemShop
    {
    }

    public sealed class PBViewUserGemShopSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserGemShop> { }
}
