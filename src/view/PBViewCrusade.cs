/*
 * Defines a crusade state message and four nested records as protobuf-net contracts: the outer
 * message holds scalars and repeated fields, PBOpponent nests a list of PBHero, and PBFriendHero
 * and PBHistoryReward fill their own lists. Every list starts empty, so reading code never meets
 * null, and deserialized entries are added to it. Only sweepStage tracks presence, through a
 * nullable backing field exposed by a Specified property that protobuf-net checks before writing.
 * The trailing sealed classes close the shared generic serializer over each contract type.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCrusade
    {
        /// <summary>
        /// Tag numbers are the wire identity: renaming a property leaves the wire unchanged, but
        /// changing or reusing a number breaks messages exchanged with the other side.
        /// </summary>
        [ProtoMember(1)] public List<int> bonuses { get; set; } = new List<int>();
        [ProtoMember(2)] public bool canOpenChest { get; set; }
        [ProtoMember(3)] public List<PBViewReward> chestPreview { get; set; } = new List<PBViewReward>();
        [ProtoMember(4)] public int currentStage { get; set; }
        [ProtoMember(5)] public List<int> deadHeros { get; set; } = new List<int>();
        [ProtoMember(6)] public List<int> fightedHeros { get; set; } = new List<int>();
        [ProtoMember(7)] public bool finalFinished { get; set; }
        [ProtoMember(8)] public int finalStage { get; set; }
        /// <summary>
        /// Tags follow the alphabetical order of the property names, so a new field must take the
        /// next free number, 17, rather than be inserted and shift the others.
        /// </summary>
        [ProtoMember(9)] public List<PBViewCrusade.PBFriendHero> friendHeros { get; set; } = new List<PBViewCrusade.PBFriendHero>();
        [ProtoMember(10)] public List<PBViewCrusade.PBOpponent> historyOpponents { get; set; } = new List<PBViewCrusade.PBOpponent>();
        [ProtoMember(11)] public List<PBViewCrusade.PBHistoryReward> historyRewards { get; set; } = new List<PBViewCrusade.PBHistoryReward>();
        [ProtoMember(12)] public List<long> lastFriends { get; set; } = new List<long>();
        [ProtoMember(13)] public List<PBViewCrusade.PBOpponent> opponents { get; set; } = new List<PBViewCrusade.PBOpponent>();
        [ProtoMember(14)] public int playedCount { get; set; }
        [ProtoMember(15)] public List<int> soldiers { get; set; } = new List<int>();
        /// <summary>
        /// The getter yields 0 when the field was never set or received; assigning any value, 0
        /// included, marks it present, so sweepStageSpecified turns true.
        /// </summary>
        [ProtoMember(16)] public int sweepStage { get { return _sweepStage ?? default(int); } set { _sweepStage = value; } }
        private int? _sweepStage;
        /// <summary>
        /// The setter acts only on a change: true while absent stores the current getter value 0 as
        /// present, false while present clears it to null, and any other call does nothing.
        /// protobuf-net writes tag 16 only when this reads true.
        /// </summary>
        public bool sweepStageSpecified { get { return _sweepStage != null; } set { if (value == (_sweepStage == null)) _sweepStage = value ? sweepStage : null; } }

        [ProtoContract]
        public class PBFriendHero
        {
            [ProtoMember(1)] public string allianceName { get; set; }
            [ProtoMember(2)] public int energy { get; set; }
            [ProtoMember(3)] public bool friend { get; set; }
            [ProtoMember(4)] public int heroGid { get; set; }
            [ProtoMember(5)] public List<int> heroinfo { get; set; } = new List<int>();
            [ProtoMember(6)] public int hp { get; set; }
            [ProtoMember(7)] public int soldierLevel { get; set; }
            [ProtoMember(8)] public int status { get; set; }
            [ProtoMember(9)] public PBViewUserSimple user { get; set; }
        }

        [ProtoContract]
        public class PBHero
        {
            [ProtoMember(1)] public bool dead { get; set; }
            /// <summary>
            /// energyRate and hpRate are floats, written as fixed 32-bit values, unlike the
            /// varint-encoded ints around them.
            /// </summary>
            [ProtoMember(2)] public float energyRate { get; set; }
            [ProtoMember(3)] public int gid { get; set; }
            [ProtoMember(4)] public float hpRate { get; set; }
            [ProtoMember(5)] public int level { get; set; }
            [ProtoMember(6)] public int star { get; set; }
            [ProtoMember(7)] public int upgrade { get; set; }
        }

        [ProtoContract]
        public class PBHistoryReward
        {
            [ProtoMember(1)] public List<PBViewReward> rewards { get; set; } = new List<PBViewReward>();
        }

        [ProtoContract]
        public class PBOpponent
        {
            [ProtoMember(1)] public string allianceName { get; set; }
            [ProtoMember(2)] public int bonus { get; set; }
            [ProtoMember(3)] public List<PBViewCrusade.PBHero> heros { get; set; } = new List<PBViewCrusade.PBHero>();
            [ProtoMember(4)] public int icon { get; set; }
            [ProtoMember(5)] public int index { get; set; }
            [ProtoMember(6)] public int level { get; set; }
            [ProtoMember(7)] public string nickname { get; set; }
            [ProtoMember(8)] public long powerRank { get; set; }
        }
    }

    /// <summary>
    /// Each sealed class adds no members; it only fixes the generic serializer's type argument to
    /// one contract, nested types included.
    /// </summary>
    public sealed class PBViewCrusadeSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrusade> { }
    public sealed class PBViewCrusadePBFriendHeroSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrusade.PBFriendHero> { }
    public sealed class PBViewCrusadePBHeroSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrusade.PBHero> { }
    public sealed class PBViewCrusadePBHistoryRewardSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrusade.PBHistoryReward> { }
    public sealed class PBViewCrusadePBOpponentSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCrusade.PBOpponent> { }
}
