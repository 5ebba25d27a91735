/*
 * Protobuf message made only of repeated fields: twenty-four lists of view records, each
 * initialized empty so none is null after construction. Decoding adds each incoming entry to the
 * list of the matching tag, so a field the sender leaves out just leaves its list empty. This
 * message alone cannot tell "nothing sent" from "sent an empty set". Tags 1 to 24 are the wire
 * identity and must match the peer's numbering.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewUpdate
    {
        [ProtoMember(1)] public List<PBViewUserAbyssInstance> abyssInstance { get; set; } = new List<PBViewUserAbyssInstance>();
        [ProtoMember(2)] public List<PBViewUserAbyssLevel> abyssLevel { get; set; } = new List<PBViewUserAbyssLevel>();
        [ProtoMember(3)] public List<PBViewUserActivity> activity { get; set; } = new List<PBViewUserActivity>();
        [ProtoMember(4)] public List<PBViewAllianceMember> allianceMember { get; set; } = new List<PBViewAllianceMember>();
        /// <summary>
        /// artfacts (tag 5) and scrolls (tag 20) share the element type PBViewHeroArtifact; which
        /// list an entry lands in depends only on its tag, not on its content.
        /// </summary>
        [ProtoMember(5)] public List<PBViewHeroArtifact> artfacts { get; set; } = new List<PBViewHeroArtifact>();
        [ProtoMember(6)] public List<PBViewUserArtifactSkill> artSkill { get; set; } = new List<PBViewUserArtifactSkill>();
        [ProtoMember(7)] public List<PBViewBuilding> buildings { get; set; } = new List<PBViewBuilding>();
        [ProtoMember(8)] public List<PBViewUserBuyRecord> buyRecords { get; set; } = new List<PBViewUserBuyRecord>();
        [ProtoMember(9)] public List<PBViewUserDailyTask> dailytasks { get; set; } = new List<PBViewUserDailyTask>();
        [ProtoMember(10)] public List<PBViewEquipFragment> equipFragments { get; set; } = new List<PBViewEquipFragment>();
        [ProtoMember(11)] public List<PBViewEquip> equips { get; set; } = new List<PBViewEquip>();
        [ProtoMember(12)] public List<PBViewArtifactFragment> fragments { get; set; } = new List<PBViewArtifactFragment>();
        [ProtoMember(13)] public List<PBViewFriendRelation> friendRelation { get; set; } = new List<PBViewFriendRelation>();
        [ProtoMember(14)] public List<PBViewGemFragment> gemFragment { get; set; } = new List<PBViewGemFragment>();
        [ProtoMember(15)] public List<PBViewGem> gems { get; set; } = new List<PBViewGem>();
        [ProtoMember(16)] public List<PBViewGlyphFragment> glyphFragments { get; set; } = new List<PBViewGlyphFragment>();
        [ProtoMember(17)] public List<PBViewGlyph> glyphs { get; set; } = new List<PBViewGlyph>();
        [ProtoMember(18)] public List<PBViewHero> heroes { get; set; } = new List<PBViewHero>();
        [ProtoMember(19)] public List<PBViewItem> items { get; set; } = new List<PBViewItem>();
        [ProtoMember(20)] public List<PBViewHeroArtifact> scrolls { get; set; } = new List<PBViewHeroArtifact>();
        /// <summary>
        /// Elements are the nested PBViewArmy.PBViewArmySoldierLevel type, not the top-level
        /// PBViewSoldierLevel, which declares no fields.
        /// </summary>
        [ProtoMember(21)] public List<PBViewArmy.PBViewArmySoldierLevel> soldierLevel { get; set; } = new List<PBViewArmy.PBViewArmySoldierLevel>();
        [ProtoMember(22)] public List<PBViewSoulFragment> soulFragments { get; set; } = new List<PBViewSoulFragment>();
        [ProtoMember(23)] public List<PBViewUserTask> tasks { get; set; } = new List<PBViewUserTask>();
        /// <summary>
        /// updateNewerTask uses the element type PBViewUserNewerTask, the same type PBViewUser
        /// exposes as newerTasks.
        /// </summary>
        [ProtoMember(24)] public List<PBViewUserNewerTask> updateNewerTask { get; set; } = new List<PBViewUserNewerTask>();
    }

    public sealed class PBViewUpdateSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewUpdate> { }
}
