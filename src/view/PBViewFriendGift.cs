/*
 * Pairs a friendId with a giftId as a two-field protobuf-net contract; both fields are 64-bit
 * longs.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewFriendGift
    {
        [ProtoMember(1)] public long friendId { get; set; }
        [ProtoMember(2)] public long giftId { get; set; }
    }

    public sealed class PBViewFriendGiftSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewFriendGift> { }
}
