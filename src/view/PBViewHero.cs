/*
 * Describes one hero as a 27-field protobuf-net contract: long ids of equipment slots, level and
 * xp, mastery, four skill gid and level pairs, star, upgrade and state. It implements IExtensible,
 * so fields with unknown tags are kept through a read and written back.
 */
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewHero : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        /// <summary>
        /// The five fields ending in Id are 64-bit longs, while gid, artifactGid and the skill gids
        /// are 32-bit ints; values moved between them must keep those widths.
        /// </summary>
        [ProtoMember(1)] public long armetId { get; set; }
        [ProtoMember(2)] public int artifactGid { get; set; }
        [ProtoMember(3)] public long clothId { get; set; }
        [ProtoMember(4)] public long decorationLeftId { get; set; }
        [ProtoMember(5)] public long decorationRightId { get; set; }
        [ProtoMember(6)] public int gid { get; set; }
        [ProtoMember(7)] public int glyphCount { get; set; }
        [ProtoMember(8)] public int heroState { get; set; }
        [ProtoMember(9)] public long id { get; set; }
        [ProtoMember(10)] public int level { get; set; }
        [ProtoMember(11)] public int masteryLevel { get; set; }
        [ProtoMember(12)] public int masteryXp { get; set; }
        [ProtoMember(13)] public int pos { get; set; }
        /// <summary>
        /// Skills are stored as four flat gid and level pairs on consecutive tags 14 to 21 rather
        /// than as a list, so a fifth skill would need two new tag numbers.
        /// </summary>
        [ProtoMember(14)] public int skill1Gid { get; set; }
        [ProtoMember(15)] public int skill1Level { get; set; }
        [ProtoMember(16)] public int skill2Gid { get; set; }
        [ProtoMember(17)] public int skill2Level { get; set; }
        [ProtoMember(18)] public int skill3Gid { get; set; }
        [ProtoMember(19)] public int skill3Level { get; set; }
        [ProtoMember(20)] public int skill4Gid { get; set; }
        [ProtoMember(21)] public int skill4Level { get; set; }
        [ProtoMember(22)] public int skillPoint { get; set; }
        [ProtoMember(23)] public int soldierLevel { get; set; }
        [ProtoMember(24)] public int star { get; set; }
        [ProtoMember(25)] public int upgrade { get; set; }
        [ProtoMember(26)] public long weaponId { get; set; }
        [ProtoMember(27)] public int xp { get; set; }
    }

    public sealed class PBViewHeroSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewHero> { }
}
