/*
 * Bundles a large amount of view data in one message: thirty-one repeated fields covering abyss,
 * activity, alliance, artifact, building, equipment, gem, glyph, hero, item, task and friend data,
 * plus a single popCommentUrl string. Every list starts empty, so a field absent from the input
 * leaves an empty list rather than null. Deserializing into an existing instance appends to
 * whatever its lists already hold. Tags 1-32 follow alphabetical name order and form the wire
 * contract.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewCreate
    {
        [ProtoMember(1)] public List<PBViewUserAbyssInstance> abyssInstance { get; set; } = new List<PBViewUserAbyssInstance>();
        [ProtoMember(2)] public List<PBViewUserAbyssLevel> abyssLevel { get; set; } = new List<PBViewUserAbyssLevel>();
        [ProtoMember(3)] public List<PBViewUserActivity> activity { get; set; } = new List<PBViewUserActivity>();
        /// <summary>
        /// allianceApplicant, friends and invites all carry PBViewUserSimple entries and differ
        /// only by tag (4, 17, 24).
        /// </summary>
        [ProtoMember(4)] public List<PBViewUserSimple> allianceApplicant { get; set; } = new List<PBViewUserSimple>();
        [ProtoMember(5)] public List<PBViewAllianceLog> allianceLog { get; set; } = new List<PBViewAllianceLog>();
        [ProtoMember(6)] public List<PBViewAllianceMember> allianceMember { get; set; } = new List<PBViewAllianceMember>();
        /// <summary>
        /// appsFlyersExt and chartArtifactGid are the only primitive repeated fields, string and
        /// int; every other list holds nested messages.
        /// </summary>
        [ProtoMember(7)] public List<string> appsFlyersExt { get; set; } = new List<string>();
        /// <summary>
        /// artfacts (tag 8) and scrolls (tag 29) share the element type PBViewHeroArtifact, so an
        /// entry lands in whichever list its tag names.
        /// </summary>
        [ProtoMember(8)] public List<PBViewHeroArtifact> artfacts { get; set; } = new List<PBViewHeroArtifact>();
        [ProtoMember(9)] public List<PBViewUserArtifactSkill> artSkill { get; set; } = new List<PBViewUserArtifactSkill>();
        [ProtoMember(10)] public List<PBViewBuilding> buildings { get; set; } = new List<PBViewBuilding>();
        [ProtoMember(11)] public List<PBViewUserBuyRecord> buyRecords { get; set; } = new List<PBViewUserBuyRecord>();
        [ProtoMember(12)] public List<int> chartArtifactGid { get; set; } = new List<int>();
        [ProtoMember(13)] public List<PBViewEquipFragment> equipFragments { get; set; } = new List<PBViewEquipFragment>();
        [ProtoMember(14)] public List<PBViewEquip> equips { get; set; } = new List<PBViewEquip>();
        [ProtoMember(15)] public List<PBViewArtifactFragment> fragments { get; set; } = new List<PBViewArtifactFragment>();
        [ProtoMember(16)] public List<PBViewFriendRelation> friendRelation { get; set; } = new List<PBViewFriendRelation>();
        [ProtoMember(17)] public List<PBViewUserSimple> friends { get; set; } = new List<PBViewUserSimple>();
        [ProtoMember(18)] public List<PBViewGemFragment> gemFragment { get; set; } = new List<PBViewGemFragment>();
        [ProtoMember(19)] public List<PBViewGem> gems { get; set; } = new List<PBViewGem>();
        [ProtoMember(20)] public List<PBViewGlyphFragment> glyphFragments { get; set; } = new List<PBViewGlyphFragment>();
        [ProtoMember(21)] public List<PBViewGlyph> glyphs { get; set; } = new List<PBViewGlyph>();
        /// <summary>
        /// grabRevenge (22) and pvpRevenge (28) both carry PBViewArenaRevenge entries; only the tag
        /// separates them.
        /// </summary>
        [ProtoMember(22)] public List<PBViewArenaRevenge> grabRevenge { get; set; } = new List<PBViewArenaRevenge>();
        [ProtoMember(23)] public List<PBViewHero> heroes { get; set; } = new List<PBViewHero>();
        [ProtoMember(24)] public List<PBViewUserSimple> invites { get; set; } = new List<PBViewUserSimple>();
        [ProtoMember(25)] public List<PBViewItem> items { get; set; } = new List<PBViewItem>();
        [ProtoMember(26)] public List<PBViewUserNewerTask> newertask { get; set; } = new List<PBViewUserNewerTask>();
        [ProtoMember(27)] public string popCommentUrl { get; set; }
        /// <summary>
        /// True only when the string is non-null; setting it false nulls the URL, and setting it
        /// true changes nothing.
        /// </summary>
        public bool popCommentUrlSpecified { get { return popCommentUrl != null; } set { if (!value) popCommentUrl = null; } }
        [ProtoMember(28)] public List<PBViewArenaRevenge> pvpRevenge { get; set; } = new List<PBViewArenaRevenge>();
        [ProtoMember(29)] public List<PBViewHeroArtifact> scrolls { get; set; } = new List<PBViewHeroArtifact>();
        [ProtoMember(30)] public List<PBViewSoulFragment> soulFragments { get; set; } = new List<PBViewSoulFragment>();
        [ProtoMember(31)] public List<PBViewUserTask> tasks { get; set; } = new List<PBViewUserTask>();
        [ProtoMember(32)] public List<PBViewAllianceSimple> userAppAlliance { get; set; } = new List<PBViewAllianceSimple>();
    }

    public sealed class PBViewCreateSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewCreate> { }
}
