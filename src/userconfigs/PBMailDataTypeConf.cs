/*
 * Single-member enumeration, ATTACK_GOLD = 0, with a serializer subclass closed over it.
 */
namespace userconfigs
{
    public enum PBMailDataTypeConf
    {
        ATTACK_GOLD = 0
    }

    public sealed class PBMailDataTypeConfSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBMailDataTypeConf> { }
}
