/*
 * Protobuf message with an int id, an int hour offset and a nested PBStringExtraConf message in
 * l10nName that stays null when absent.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewTimeZone
    {
        [ProtoMember(1)] public int id { get; set; }
        [ProtoMember(2)] public PBStringExtraConf l10nName { get; set; }
        [ProtoMember(3)] public int offsetHour { get; set; }
    }

    public sealed class PBViewTimeZoneSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewTimeZone> { }
}
