/*
 * Protobuf message of three plain ints, dailyCount, gid and totalCount; an omitted field reads as
 * 0, with no Specified flag to tell it from an explicit 0.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUserBuyRecord
    {
        [ProtoMember(1)] public int dailyCount { get; set; }
        [ProtoMember(2)] public int gid { get; set; }
        [ProtoMember(3)] public int totalCount { get; set; }
    }

    public sealed class PBViewUserBuyRecordSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUserBuyRecord> { }
}
