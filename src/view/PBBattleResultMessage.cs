/*
 * The outer and nested contracts are both empty, so each serializes to no bytes; each gets its own
 * serializer subclass, one per closed generic type.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBBattleResultMessage
    {
        [ProtoContract]
        public class PBBattleHero
        {
        }
    }

    public sealed class PBBattleResultMessageSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleResultMessage> { }
    public sealed class PBBattleResultMessagePBBattleHeroSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBBattleResultMessage.PBBattleHero> { }
}
