/*
 * Bundles 22 repeated fields, each a list of one kind of record or of bare ids, into one
 * protobuf-net message. Every list is created empty, so a message that names only a few kinds
 * still leaves the rest as empty, non-null lists after reading, and empty lists write no bytes.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace view
{
    [ProtoContract]
    public class PBViewDelete
    {
        [ProtoMember(1)] public List<PBViewUserSimple> allianceApp { get; set; } = new List<PBViewUserSimple>();
        [ProtoMember(2)] public List<PBViewAllianceMember> allianceMember { get; set; } = new List<PBViewAllianceMember>();
        /// <summary>
        /// The property is spelled artfacts; code that refers to it by name must use that spelling,
        /// while the wire depends only on tag 3.
        /// </summary>
        [ProtoMember(3)] public List<PBViewHeroArtifact> artfacts { get; set; } = new List<PBViewHeroArtifact>();
        [ProtoMember(4)] public List<PBViewBuilding> buildings { get; set; } = new List<PBViewBuilding>();
        [ProtoMember(5)] public List<PBViewEquipFragment> equipFragments { get; set; } = new List<PBViewEquipFragment>();
        [ProtoMember(6)] public List<PBViewEquip> equips { get; set; } = new List<PBViewEquip>();
        [ProtoMember(7)] public List<PBViewArtifactFragment> fragments { get; set; } = new List<PBViewArtifactFragment>();
        /// <summary>
        /// friends and invites carry bare long ids, not records.
        /// </summary>
        [ProtoMember(8)] public List<long> friends { get; set; } = new List<long>();
        [ProtoMember(9)] public List<PBViewGemFragment> Gemfragment { get; set; } = new List<PBViewGemFragment>();
        [ProtoMember(10)] public List<PBViewGem> gems { get; set; } = new List<PBViewGem>();
        [ProtoMember(11)] public List<PBViewFriendGift> gifts { get; set; } = new List<PBViewFriendGift>();
        [ProtoMember(12)] public List<PBViewGlyphFragment> glyphFragments { get; set; } = new List<PBViewGlyphFragment>();
        [ProtoMember(13)] public List<PBViewGlyph> glyphs { get; set; } = new List<PBViewGlyph>();
        /// <summary>
        /// grabRevenge and pvpRevenge share one element type, as do artfacts and scrolls; entries
        /// land in the right list only through their tag numbers, so swapping tags would silently
        /// move records between lists.
        /// </summary>
        [ProtoMember(14)] public List<PBViewArenaRevenge> grabRevenge { get; set; } = new List<PBViewArenaRevenge>();
        [ProtoMember(15)] public List<PBViewHero> heroes { get; set; } = new List<PBViewHero>();
        [ProtoMember(16)] public List<long> invites { get; set; } = new List<long>();
        [ProtoMember(17)] public List<PBViewItem> items { get; set; } = new List<PBViewItem>();
        [ProtoMember(18)] public List<PBViewArenaRevenge> pvpRevenge { get; set; } = new List<PBViewArenaRevenge>();
        [ProtoMember(19)] public List<PBViewHeroArtifact> scrolls { get; set; } = new List<PBViewHeroArtifact>();
        [ProtoMember(20)] public List<PBViewSoulFragment> soulFragments { get; set; } = new List<PBViewSoulFragment>();
        [ProtoMember(21)] public List<PBViewUserTask> tasks { get; set; } = new List<PBViewUserTask>();
        [ProtoMember(22)] public List<PBViewAllianceSimple> userAppAlliance { get; set; } = new List<PBViewAllianceSimple>();
    }

    public sealed class PBViewDeleteSerializer : com.zenmera.ralrorex.ProtoMessageSerializer<PBViewDelete> { }
}
